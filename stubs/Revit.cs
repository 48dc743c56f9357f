// Stand-in for Revit (a host program): a model's elements, their ids and the collector that filters them by class.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
	public class Document
	{
		internal readonly List<Element> Elements = new List<Element>();

		public void Add(Element element)
		{
			// Ids here are insertion positions counted from 1, while Revit assigns ids itself.
			element.Id = new ElementId(Elements.Count + 1);
			Elements.Add(element);
		}
	}

	public class ElementId(int integerValue)
	{
		public int IntegerValue { get; } = integerValue;
	}

	public class Element
	{
		public string Name { get; set; }
		public ElementId Id { get; internal set; }
	}

	public class FilteredElementCollector(Document document)
	{
		private IEnumerable<Element> elements = document.Elements;

		public FilteredElementCollector OfClass(Type type)
		{
			elements = elements.Where(type.IsInstanceOfType);
			return this;
		}

		public IList<Element> ToElements() => elements.ToList();
	}

	public class BuildingPadType : Element { }

	public class RoofType : Element { }
}

namespace Autodesk.Revit.DB.Architecture
{
	public class RailingType : Element { }
}
