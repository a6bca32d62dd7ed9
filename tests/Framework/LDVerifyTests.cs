using LDVerify.Compile;
using Telvotec.EZLadder.LDVerify;
using Telvotec.EZLadder.LDVerify.Compile;
using Telvotec.LDDLL;
using Xunit;

namespace Toolkit.Tests.Framework
{
    public class LDVerifyTests
    {
        static LDObjNode Contact(string name) { return new LDObjNode(new LDObj { sVarName = name, lType = 1 }); }

        static Node Series(params Node[] nodes) { var and = new AndNode(); foreach (var n in nodes) and.AddChildNode(n); return and; }

        static Node Parallel(params Node[] nodes) { var or = new OrNode(); foreach (var n in nodes) or.AddChildNode(n); return or; }

        [Fact]
        public void RungTreeBecomesCText()
        {
            var ldData = new LDData();
            var gen = new GenerateCCode(ldData);

            // (Start OR Seal) AND Stop drives Motor; the OR branch is also used by a second rung,
            // so it becomes a temporary computed once.
            var rung = new EqualNode(1);
            Node startOrSeal = Parallel(Contact("Start"), Contact("Seal"));
            rung.AddChildNode(Series(startOrSeal, Contact("Stop")));
            rung.AddAssignmentNode(new LDObj { sVarName = "Motor" });
            TmpNode tmp = rung.AddTmpNode(null, startOrSeal);
            rung.Children[0].Children[0] = tmp;
            Assert.True(gen.Process(rung));
            Assert.Equal(new[] { "__tmp0 = (Start | Seal);", "Motor = (__tmp0 & Stop);", "" }, gen.Code.Split('\n'));

            // A single contact through a vertical link is written bare.
            var verLinks = new VerticalLinkList();
            var link = new Link();
            var branch = verLinks.AddVerticalLink(rung, new Link(), link, Contact("Aux"));
            Assert.Same(branch, verLinks.AddVerticalLink(new EqualNode(2), new Link(), link, Contact("Aux")));
            Assert.Equal(2, branch.HorLink.Count);
            Assert.Equal(2, branch.LastRung);
            var lamp = new EqualNode(2);
            lamp.AddChildNode(new VerticalLinkNode(branch));
            lamp.AddAssignmentNode(new LDObj { sVarName = "Lamp" });
            Assert.True(gen.Process(lamp));
            Assert.EndsWith("Lamp = Aux;\n", gen.Code);

            // A rung with no output writes nothing; a node kind the C writer has no hook for fails.
            var jump = new EqualNode(3);
            jump.AddChildNode(new LDInputNode(0));
            jump.AddAssignmentNode(new LDObj { sVarName = "X" });
            Assert.False(gen.Process(jump));
        }

        [Fact]
        public void RungsCompareByStructureForMerging()
        {
            var a = new EqualNode(1);
            a.AddChildNode(Series(Contact("A"), Parallel(Contact("B"), Contact("C"))));
            var b = new EqualNode(2);
            b.AddChildNode(Series(Contact("A"), Parallel(Contact("B"), Contact("C"))));
            Assert.True(a.Equals(b));
            var c = new EqualNode(3);
            c.AddChildNode(Series(Contact("A"), Parallel(Contact("C"), Contact("B"))));
            Assert.False(a.Equals(c));
            var d = new EqualNode(4);
            d.AddChildNode(Series(Contact("A"), new LDObjNode(new LDObj { sVarName = "B", lType = 2 })));
            var e = new EqualNode(5);
            e.AddChildNode(Series(Contact("A"), Contact("B")));
            Assert.False(d.Equals(e));

            b.AddAssignmentNode(new LDObj { sVarName = "Q1" });
            a.AddAssignmentNode(b);
            Assert.Equal(1, a.AssignmentNodesCount);
            a.AddNewLatchNode(a.AssignmentNodes[0]);
            Assert.Equal(0, a.AssignmentNodesCount);
            Assert.Equal("Q1", a.LatchNodes[0].sVarName);
        }

        [Fact]
        public void EdgeDetectsAndTemporariesShareSlotsAcrossRungs()
        {
            var edge = new LDObj { sVarName = "R_TRIG1" };
            var rung1 = new EqualNode(1);
            var rung2 = new EqualNode(2);
            var edges = new EdgeDetectList();
            edges.AddReference(new LDObjFunctionNode(edge), rung1, rung1);
            edges.AddReference(new LDObjFunctionNode(edge), rung2, rung2);
            Assert.Single(edges);
            Assert.Equal(1, edges[0].FirstRung);
            Assert.Equal(2, edges[0].LastRung);

            var slots = new TmpItemList();
            var other = new object();
            Assert.Equal(0, slots.GetTmpIndex(edges[0]));
            Assert.Equal(1, slots.GetTmpIndex(other));
            Assert.Equal(1, slots.GetTmpIndex(other));
            slots.RemoveUnused(new EqualNode(3));
            Assert.Null(slots[0]);
            Assert.Equal(1, slots.GetTmpIndex(other));
            Assert.Equal(0, slots.GetTmpIndex(new object()));

            edges.RemoveReference(rung1);
            Assert.Equal(2, edges[0].FirstRung);
            edges.RemoveReference(rung2);
            Assert.Empty(edges);
        }

        [Fact]
        public void ModbusRegistersAreAddedToTheTableOfTheirAddress()
        {
            var list = new ModbusRegisterList();
            var holding = new ModbusRegister { registerOffset = 8, registerFlags = ModbusRegisterFlags.Reg32BitsLsb };
            Assert.Equal(ModbusRegisterReturn.Ok, list.Add(40012, holding));
            Assert.Equal(ModbusRegisterReturn.Ok, list.Add(10001, new ModbusRegister()));
            Assert.Equal(ModbusRegisterReturn.Ok, list.Add(30001, new ModbusRegister()));
            Assert.Same(holding, list.HoldingRegisters[11]);
            Assert.Equal(new[] { 0 }, list.Coils.Keys);
            Assert.Empty(list.Inputs);
            Assert.Single(list.InputRegisters);

            Assert.Equal(ModbusRegisterReturn.RegisterAlreadyDefined, list.Add(40012, new ModbusRegister()));
            Assert.Equal(ModbusRegisterReturn.UnknownRegisterType, list.Add(50001, new ModbusRegister()));
            Assert.Equal(ModbusRegisterReturn.UnknownRegisterType, list.Add(10000, new ModbusRegister()));
            Assert.Equal(ModbusRegisterReturn.InvalidModbusRegister, list.Add(20005, new ModbusRegister { registerFlags = ModbusRegisterFlags.Reg32BitsMsb }));
            Assert.Equal(ModbusRegisterReturn.Ok, list.Add(50000, new ModbusRegister()));
        }
    }
}
