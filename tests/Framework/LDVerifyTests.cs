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
    }
}
