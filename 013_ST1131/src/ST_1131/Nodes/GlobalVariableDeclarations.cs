/*
 * Holds one global variable section and writes its declarations during the prototype pass. Init
 * flags the section as a simple declaration when its second child is a VAR_GLOBAL term whose first
 * child is a CONSTANT with exactly one child. It then adds every entry of the VariableDeclarations
 * child as a child node. In the code pass, AcceptVisitor writes nothing.
 */
using Irony.Parsing;
using ST_1131.Visitor;
namespace ST_1131.Nodes {
    public class GlobalVariableDeclarations : ST_1131AstNode {
        /// <summary>
        /// Stays false unless the VAR_GLOBAL / CONSTANT shape with a single child is present.
        /// </summary>
        internal bool isSimpleDeclaration;

        public GlobalVariableDeclarations() {
        }

        /// <summary>
        /// Always empty, so the section contributes no name of its own.
        /// </summary>
        internal override string Name {
            get {
                return string.Empty;
            }
        }

        public override void Init(Irony.Ast.AstContext context, Irony.Parsing.ParseTreeNode treeNode) {
            base.Init(context, treeNode);
            ParseTreeNode variabledefinitions = null;
            this.isSimpleDeclaration = false;
            Irony.Parsing.ParseTreeNode constnode;
            if(treeNode.ChildNodes.Count>=2) {
                constnode = treeNode.ChildNodes[1];
                if (constnode.Term.Name == "VAR_GLOBAL") {
                    if (constnode.FirstChild.Term.Name == "CONSTANT") {
                        if (constnode.FirstChild.ChildNodes.Count == 1) {
                            this.isSimpleDeclaration = true;
                        }
                    }
                }
            }
            // The declarations sit at index 2 when there are four children and at index 1 when
            // there are three. Any other shape leaves the section with no children.
            if (treeNode.ChildNodes.Count == 4) {
                if (treeNode.ChildNodes[2].Term.Name == "VariableDeclarations") {
                    variabledefinitions = treeNode.ChildNodes[2];
                }
            } else if (treeNode.ChildNodes.Count == 3) {
                if (treeNode.ChildNodes[1].Term.Name == "VariableDeclarations") {
                    variabledefinitions = treeNode.ChildNodes[1];
                }
            }

            if(variabledefinitions!=null) {
                foreach (ParseTreeNode vdefinition in variabledefinitions.ChildNodes) {
                    AddChild(string.Empty, vdefinition);
                }
            }
        }

        internal override void CheckSymbols(DependencyChecker t, string level) {
            base.CheckSymbols(t, level);
        }

        internal override void AcceptVisitor(ST_1131.Visitor.CodeGeneration codegen) {
            // Declarations are written only during the prototype pass, each with the false flag.
            if (Generator.Generator.generator.Pass == ST_1131.Generator.enumGeneratorPass.GeneratePrototypes) {
                foreach (VariableDeclarationNode varnode in this.ChildNodes) {
                    varnode.EmitDeclaration(codegen, this, false);
                }
            }
        }
    }
}
