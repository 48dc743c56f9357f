/*
 * Abstract dropdown base that reruns PopulateItems whenever a Revit document opens and
 * unsubscribes on Dispose; subclasses supply the items and output through the base dropdown
 * overrides.
 */
using CoreNodeModels;
using Dynamo.Applications;
using System;

namespace WombatDynamoUINodes
{
    public abstract class RevitDropDownBase : DSDropDownBase
	{
		protected RevitDropDownBase(string value) : base(value)
		{
            DynamoRevitApp.EventHandlerProxy.DocumentOpened += Controller_RevitDocumentChanged;
		}

		private void Controller_RevitDocumentChanged(object sender, EventArgs e)
		{
			PopulateItems();
		}

		public override void Dispose()
		{
            DynamoRevitApp.EventHandlerProxy.DocumentOpened -= Controller_RevitDocumentChanged;
            base.Dispose();
		}
	}
}
