/*
 * Fills the dimension and metric list boxes from the connector's freshly built fields. It keeps
 * only those whose kind and status match fixed resolved strings, and, when isChecked is set, only
 * those with a non-empty EighthText. It also filters by group unless the filter text equals a
 * resolved show-all value, and sorts the result by name. Items in a list box can be reordered by
 * dragging, using the item's index as the text payload. Entering the filters page fills headerBox
 * from EntryCollection and dataBox with six fixed pairs, or hands off to
 * FillFilterFieldsWithDimensions, depending on rightOperand.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace belveVia
{
	internal partial class ConnectorForm : Form
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillDimensionList(object sender, EventArgs e)
		{
			// Any non-empty filter text clears stampBox as a side effect of refilling the list.
			string filter = commentBox.Text;
			if (commentBox.Text.Length > 0)
			{
				stampBox.Text = "";
			}
			// When the filter equals this resolved value, the group test below is skipped and
			// every group is kept.
			bool showAll = string.Equals(filter, Bootstrap.NativeLoader.ResolveString(20344));
			// Fields is replaced on every call, so other code reading Fields sees the result of
			// the latest build.
			Fields = connector.BuildItems();
			// SortedList orders entries by Name, and Add throws on a duplicate Name before entries
			// is cleared, so the box keeps its previous items.
			SortedList<string, string> sorted = new SortedList<string, string>();
			HitParameters[] parameters = Fields;
			for (int i = 0; i < parameters.Length; i++)
			{
				HitParameters parameter = parameters[i];
				if (parameter.Kind != Bootstrap.NativeLoader.ResolveString(20368))
				{
					continue;
				}
				if (parameter.Status != Bootstrap.NativeLoader.ResolveString(20384))
				{
					continue;
				}
				if (isChecked && string.IsNullOrEmpty(parameter.EighthText))
				{
					continue;
				}
				// Group matching uses string equality, so it is exact and case-sensitive.
				if (!showAll && filter != parameter.Group)
				{
					continue;
				}
				sorted.Add(parameter.Name, parameter.Id);
			}
			entries.Items.Clear();
			foreach (KeyValuePair<string, string> pair in sorted)
			{
				// Each sorted pair is flipped, so the stored Key is the Id and the Value is the
				// Name.
				entries.Items.Add(new KeyValuePair<string, string>(pair.Value, pair.Key));
			}
			entries.DisplayMember = Bootstrap.NativeLoader.ResolveString(20406);
			entries.ValueMember = Bootstrap.NativeLoader.ResolveString(20420);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillMetricList(object sender, EventArgs e)
		{
			// Same steps as FillDimensionList, but reading aliasBox, using different resolved kind
			// and status strings, and filling headers.
			string filter = aliasBox.Text;
			if (aliasBox.Text.Length > 0)
			{
				stampBox.Text = "";
			}
			bool showAll = string.Equals(filter, Bootstrap.NativeLoader.ResolveString(20430));
			Fields = connector.BuildItems();
			SortedList<string, string> sorted = new SortedList<string, string>();
			HitParameters[] parameters = Fields;
			for (int i = 0; i < parameters.Length; i++)
			{
				HitParameters parameter = parameters[i];
				if (parameter.Kind != Bootstrap.NativeLoader.ResolveString(20454))
				{
					continue;
				}
				if (parameter.Status != Bootstrap.NativeLoader.ResolveString(20470))
				{
					continue;
				}
				if (isChecked && string.IsNullOrEmpty(parameter.EighthText))
				{
					continue;
				}
				if (!showAll && filter != parameter.Group)
				{
					continue;
				}
				// Duplicate Names throw here as in FillDimensionList; the headers box keeps its old
				// items in that case.
				sorted.Add(parameter.Name, parameter.Id);
			}
			headers.Items.Clear();
			foreach (KeyValuePair<string, string> pair in sorted)
			{
				headers.Items.Add(new KeyValuePair<string, string>(pair.Value, pair.Key));
			}
			headers.DisplayMember = Bootstrap.NativeLoader.ResolveString(20486);
			headers.ValueMember = Bootstrap.NativeLoader.ResolveString(20500);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ListBoxMouseDown(object sender, MouseEventArgs e)
		{
			ListBox listBox = (ListBox)sender;
			// AllowDrop is on only while DoDragDrop runs, and DoDragDrop blocks until the drag
			// ends, so only the source box accepts the drop.
			listBox.AllowDrop = true;
			// chosenMetricsPressed records whether the drag started in the list box with the
			// resolved name, and is overwritten on every mouse down.
			chosenMetricsPressed = listBox.Name == Bootstrap.NativeLoader.ResolveString(20510);
			int index = listBox.IndexFromPoint(e.Location);
			if (index != -1)
			{
				// The payload is the index as decimal text, which ListBoxDragOver parses back.
				listBox.DoDragDrop(index.ToString(), DragDropEffects.Move);
			}
			listBox.AllowDrop = false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ListBoxDragOver(object sender, DragEventArgs e)
		{
			ListBox listBox = (ListBox)sender;
			if (!e.Data.GetDataPresent(DataFormats.Text))
			{
				return;
			}
			int sourceIndex;
			// Text that is not an integer, such as text dragged in from elsewhere, is ignored.
			if (!int.TryParse(Convert.ToString(e.Data.GetData(DataFormats.Text)), out sourceIndex))
			{
				return;
			}
			// e.X and e.Y are screen coordinates, so they are converted to client coordinates
			// before the hit test.
			int targetIndex = listBox.IndexFromPoint(listBox.PointToClient(new Point(e.X, e.Y)));
			if (targetIndex == -1 || sourceIndex < 0 || sourceIndex >= listBox.Items.Count)
			{
				return;
			}
			// The item is moved on each drag-over event rather than on drop, so the list updates
			// while the pointer moves.
			object item = listBox.Items[sourceIndex];
			listBox.Items.Remove(item);
			listBox.Items.Insert(targetIndex, item);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ListBoxDragEnter(object sender, DragEventArgs e)
		{
			if (e.Data.GetDataPresent(DataFormats.Text))
			{
				e.Effect = DragDropEffects.Move;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OpenLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			Process.Start(Bootstrap.NativeLoader.ResolveString(20530));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void HandleFiltersPageEnter(object sender, EventArgs e)
		{
			// The fill methods ignore their arguments, so null is passed for both.
			if (rightOperand.Checked)
			{
				FillFilterFieldsWithMetrics(null, null);
			}
			else
			{
				FillFilterFieldsWithDimensions(null, null);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void FillFilterFieldsWithMetrics(object sender, EventArgs e)
		{
			// While rightOperand is unchecked, headerBox and dataBox are left unchanged.
			if (!rightOperand.Checked)
			{
				return;
			}
			headerBox.Items.Clear();
			// With no entries, headerBox stays empty and dataBox keeps its earlier items.
			if (EntryCollection.Items.Count <= 0)
			{
				return;
			}
			foreach (object item in EntryCollection.Items)
			{
				headerBox.Items.Add(item);
			}
			headerBox.DisplayMember = Bootstrap.NativeLoader.ResolveString(20680);
			headerBox.ValueMember = Bootstrap.NativeLoader.ResolveString(20694);
			// At least one item was copied in above, so index 0 exists.
			headerBox.SelectedIndex = 0;

			dataBox.Items.Clear();
			// Six fixed key/value pairs are added, each built from resolved strings, and the first
			// is preselected below.
			dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(20704), Bootstrap.NativeLoader.ResolveString(20712)));
			dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(20728), Bootstrap.NativeLoader.ResolveString(20736)));
			dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(20768), Bootstrap.NativeLoader.ResolveString(20774)));
			dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(20802), Bootstrap.NativeLoader.ResolveString(20808)));
			dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(20830), Bootstrap.NativeLoader.ResolveString(20838)));
			dataBox.Items.Add(new KeyValuePair<string, string>(Bootstrap.NativeLoader.ResolveString(20890), Bootstrap.NativeLoader.ResolveString(20898)));
			dataBox.DisplayMember = Bootstrap.NativeLoader.ResolveString(20944);
			dataBox.ValueMember = Bootstrap.NativeLoader.ResolveString(20958);
			dataBox.SelectedIndex = 0;
		}
	}
}
