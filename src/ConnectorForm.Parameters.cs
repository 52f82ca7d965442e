/*
 * Moves values in both directions between this form's controls and the connector's stored
 * parameters. The Add methods read a control's state and append an entry to functionList, built as
 * a resolved prefix, the parameter name p, a resolved separator and usually the control's value.
 * The Select, Set, Load and Apply methods read a stored value, through ResolveVariable or straight
 * from connector._variables, and push it into the matching controls. Most methods do nothing when
 * the stored text or the control text counts as empty under IsTextEmpty, so existing control state
 * is left alone.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace belveVia
{
	internal partial class ConnectorForm : Form
	{
		private void AddTextParam(string p, TextBox tb)
		{
			// The text is wrapped before the emptiness check, so IsTextEmpty sees the wrapped
			// result and not the raw box text.
			string b = WrapInBraces(tb.Text);
			if (IsTextEmpty(b))
			{
				return;
			}
			this.functionList.Add(Bootstrap.NativeLoader.ResolveString(17466) + p + Bootstrap.NativeLoader.ResolveString(17478) + b);
		}

		private void AddCheckedComboParam(string p, CheckBox cb, ComboBox cbo)
		{
			if (cb.Checked)
			{
				// The combo text is appended as-is, without the wrapping that the text box methods
				// apply.
				this.functionList.Add(Bootstrap.NativeLoader.ResolveString(17484) + p + Bootstrap.NativeLoader.ResolveString(17496) + cbo.Text);
			}
		}

		private void AddCheckedDateParam(string p, CheckBox cb, DateTimePicker tb)
		{
			if (cb.Checked)
			{
				this.functionList.Add(Bootstrap.NativeLoader.ResolveString(17502) + p + Bootstrap.NativeLoader.ResolveString(17514) + tb.Text);
			}
		}

		/// <summary>
		/// Nothing is added unless the check box is ticked. rb1 wins if both radios are checked,
		/// and no entry is added if neither is. Each choice ends in its own resolved suffix with no
		/// value after it.
		/// </summary>
		private void AddRadioChoiceParam(string p, CheckBox cb, RadioButton rb1, RadioButton rb2)
		{
			if (!cb.Checked)
			{
				return;
			}
			if (rb1.Checked)
			{
				this.functionList.Add(Bootstrap.NativeLoader.ResolveString(17520) + p + Bootstrap.NativeLoader.ResolveString(17532));
				return;
			}
			if (rb2.Checked)
			{
				this.functionList.Add(Bootstrap.NativeLoader.ResolveString(17546) + p + Bootstrap.NativeLoader.ResolveString(17558));
			}
		}

		private void AddCheckedTextParam(string p, CheckBox cb, TextBox tb)
		{
			if (!cb.Checked)
			{
				return;
			}
			// Unlike AddTextParam there is no emptiness check here, so a ticked box with an empty
			// text box still adds an entry.
			string b = WrapInBraces(tb.Text);
			this.functionList.Add(Bootstrap.NativeLoader.ResolveString(17574) + p + Bootstrap.NativeLoader.ResolveString(17586) + b);
		}

		/// <summary>
		/// otherOption is never read; an entry appears only when firstOption is checked.
		/// </summary>
		private void AddRadioSelectedParam(string p, RadioButton firstOption, RadioButton otherOption)
		{
			if (firstOption.Checked)
			{
				this.functionList.Add(Bootstrap.NativeLoader.ResolveString(17592) + p + Bootstrap.NativeLoader.ResolveString(17604));
			}
		}

		private void AddRadioTextParam(string p, RadioButton rb, TextBox tb)
		{
			if (!rb.Checked)
			{
				return;
			}
			string b = WrapInBraces(tb.Text);
			this.functionList.Add(Bootstrap.NativeLoader.ResolveString(17618) + p + Bootstrap.NativeLoader.ResolveString(17630) + b);
		}

		private void SelectMatchingComboItem(string p, ComboBox cb)
		{
			string b = ResolveVariable(p);
			if (IsTextEmpty(b))
			{
				return;
			}
			// The first item whose ToString equals the resolved value is selected; with no match
			// the current selection stays unchanged.
			for (int i = 0; i < cb.Items.Count; i++)
			{
				if (cb.Items[i].ToString() == b)
				{
					cb.SelectedIndex = i;
					return;
				}
			}
		}

		private void SelectComboItemByKey(string p, ComboBox cb)
		{
			string b = ResolveVariable(p);
			if (IsTextEmpty(b))
			{
				return;
			}
			for (int i = 0; i < cb.Items.Count; i++)
			{
				// Every item must be a KeyValuePair<string, string>, or this cast throws
				// InvalidCastException.
				if (((KeyValuePair<string, string>)cb.Items[i]).Key == b)
				{
					cb.SelectedIndex = i;
					return;
				}
			}
		}

		private void SetDateFromVariable(string p, DateTimePicker picker)
		{
			if (IsTextEmpty(ResolveVariable(p)))
			{
				return;
			}
			picker.Text = ResolveVariable(p);
		}

		private void SelectListItemsFromVariable(string p, ListBox lb)
		{
			// Existing selections are never cleared here; matching items are only added to the
			// selection.
			if (!this.connector._variables.ContainsKey(p))
			{
				return;
			}
			object obj = this.connector._variables[p];
			for (int i = 0; i < lb.Items.Count; i++)
			{
				bool flag = false;
				// A string matches one item exactly, a List<string> matches any item equal to one
				// of its members, and any other type is compared through ToString. For example, a
				// stored list of "a" and "b" against items "a" and "c" selects only index 0.
				if (obj.GetType() == typeof(string))
				{
					if ((string)obj == lb.Items[i].ToString())
					{
						flag = true;
					}
				}
				else if (obj.GetType() == typeof(List<string>))
				{
					using (List<string>.Enumerator enumerator = ((List<string>)obj).GetEnumerator())
					{
						while (enumerator.MoveNext())
						{
							string text = enumerator.Current;
							if (text == lb.Items[i].ToString())
							{
								flag = true;
								break;
							}
						}
					}
				}
				else if (obj.ToString() == lb.Items[i].ToString())
				{
					flag = true;
				}
				if (flag)
				{
					lb.SetSelected(i, true);
				}
			}
		}

		private void LoadListItemsFromVariable(string p, ListBox lb)
		{
			// The list is cleared before the lookup, so a missing variable leaves the list box
			// empty.
			lb.Items.Clear();
			if (!this.connector._variables.ContainsKey(p))
			{
				return;
			}
			object obj = this.connector._variables[p];
			if (obj.GetType() == typeof(string))
			{
				lb.Items.Add((string)obj);
				return;
			}
			// A stored value that is neither a string nor a List<string> adds no items.
			if (obj.GetType() == typeof(List<string>))
			{
				using (List<string>.Enumerator enumerator = ((List<string>)obj).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						string text2 = enumerator.Current;
						lb.Items.Add(text2);
					}
				}
			}
		}

		private void SetTextFromVariable(string p, TextBox textBox)
		{
			if (!IsTextEmpty(ResolveVariable(p)))
			{
				textBox.Text = WrapInBrackets(ResolveVariable(p));
			}
		}

		private void ApplyCheckedComboValue(string p, CheckBox checkBox, ComboBox comboBox)
		{
			if (!IsTextEmpty(ResolveVariable(p)))
			{
				// The check box is ticked as well, so the value also takes part in
				// AddCheckedComboParam.
				checkBox.Checked = true;
				comboBox.Text = ResolveVariable(p);
			}
		}

		private void ApplyCheckedDateValue(string p, CheckBox checkBox, DateTimePicker picker)
		{
			if (!IsTextEmpty(ResolveVariable(p)))
			{
				checkBox.Checked = true;
				picker.Text = ResolveVariable(p);
			}
		}

		private void ApplyRadioChoiceValue(string p, CheckBox checkBox, RadioButton firstOption, RadioButton secondOption)
		{
			if (IsTextEmpty(ResolveVariable(p)))
			{
				return;
			}
			// The check box is ticked before the option is chosen, so a stored value always turns
			// the choice on.
			checkBox.Checked = true;
			string text = ResolveVariable(p);
			// Anything that is not exactly this string checks the second option.
			if (text == Bootstrap.NativeLoader.ResolveString(17636))
			{
				firstOption.Checked = true;
			}
			else
			{
				secondOption.Checked = true;
			}
		}

		private void ApplyCheckedTextValue(string p, CheckBox checkBox, TextBox textBox)
		{
			if (!IsTextEmpty(ResolveVariable(p)))
			{
				checkBox.Checked = true;
				textBox.Text = WrapInBrackets(ResolveVariable(p));
			}
		}

		private void SetDateWithFormat(string p, DateTimePicker picker, string format)
		{
			if (!IsTextEmpty(ResolveVariable(p)))
			{
				// ParseExact with a null provider uses the current culture. It throws if the
				// stored text does not match the format.
				picker.Value = DateTime.ParseExact(ResolveVariable(p), format, null);
			}
		}

		private void ApplyRadioTextValue(string p, RadioButton radioButton, TextBox textBox)
		{
			if (!IsTextEmpty(ResolveVariable(p)))
			{
				radioButton.Checked = true;
				textBox.Text = WrapInBrackets(ResolveVariable(p));
			}
		}

		private void ApplyRadioPairValue(string p, RadioButton firstOption, RadioButton secondOption)
		{
			// Unlike ApplyRadioChoiceValue, there is no check box to tick; one of the two radios
			// is simply set.
			if (IsTextEmpty(ResolveVariable(p)))
			{
				return;
			}
			string text = ResolveVariable(p);
			// Any other text checks the second option.
			if (text == Bootstrap.NativeLoader.ResolveString(17648))
			{
				firstOption.Checked = true;
			}
			else
			{
				secondOption.Checked = true;
			}
		}
	}
}
