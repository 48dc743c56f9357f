// Stand-in for Dynamo (a host program): the drop-down node base, the node attributes and the DesignScript AST, kept as text; no engine runs it.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ProtoCore.AST.AssociativeAST;

namespace CoreNodeModels
{
	public record DynamoDropDownItem(string Name, object Item);

	public abstract class DSDropDownBase
	{
		protected enum SelectionState { Done, Restore }

		/// <summary>
		/// In this stub outputName is ignored, while Dynamo uses it to name the node's output port.
		/// </summary>
		protected DSDropDownBase(string outputName)
		{
			PopulateItems();
		}

		public ObservableCollection<DynamoDropDownItem> Items { get; set; } = new ObservableCollection<DynamoDropDownItem>();

		public int SelectedIndex { get; set; } = -1;

		public void PopulateItems()
		{
			var selection = Items.ElementAtOrDefault(SelectedIndex)?.Name ?? "";
			if (PopulateItemsCore(selection) == SelectionState.Restore && Items.Any(x => x.Name == selection))
			{
				SelectedIndex = Items.ToList().FindIndex(x => x.Name == selection);
			}
		}

		protected abstract SelectionState PopulateItemsCore(string currentSelection);

		public virtual IEnumerable<AssociativeNode> BuildOutputAst(List<AssociativeNode> inputAstNodes)
		{
			return new[] { AstFactory.BuildAssignment(GetAstIdentifierForOutputIndex(0), AstFactory.BuildNullNode()) };
		}

		/// <summary>
		/// The name here comes from the class name, so two nodes of one class share it, while
		/// Dynamo derives it per node.
		/// </summary>
		public AssociativeNode GetAstIdentifierForOutputIndex(int outputIndex) => new AssociativeNode(GetType().Name + "_out" + outputIndex);

		public virtual void Dispose() { }
	}
}

namespace Dynamo.Graph.Nodes
{
	public class NodeNameAttribute(string name) : Attribute
	{
		public string Name { get; } = name;
	}

	public class NodeCategoryAttribute : Attribute
	{
		public NodeCategoryAttribute(string category) { }
	}

	public class NodeDescriptionAttribute : Attribute
	{
		public NodeDescriptionAttribute(string description) { }
	}

	public class IsDesignScriptCompatibleAttribute : Attribute { }
}

namespace ProtoCore.AST.AssociativeAST
{
	public class AssociativeNode(string code)
	{
		public override string ToString() => code;
	}

	public static class AstFactory
	{
		public static AssociativeNode BuildAssignment(AssociativeNode left, AssociativeNode right) => new AssociativeNode(left + " = " + right + ";");

		public static AssociativeNode BuildNullNode() => new AssociativeNode("null");

		public static AssociativeNode BuildIntNode(long value) => new AssociativeNode(value.ToString());

		public static AssociativeNode BuildFunctionCall(string className, string functionName, List<AssociativeNode> args) => new AssociativeNode(className + "." + functionName + "(" + string.Join(", ", args) + ")");
	}
}
