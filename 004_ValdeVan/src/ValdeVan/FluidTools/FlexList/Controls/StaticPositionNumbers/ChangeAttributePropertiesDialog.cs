/*
 * Edits a copy of a StaticPosNoProvider: which attribute name it uses, the frame drawn around the
 * text and the text alignment. The constructor copies the provider and fills the frame and
 * alignment lists. On Load, InitializeControls fills the attribute-name list from the root object
 * and sets every control from the copy while m_Initializing mutes most handlers. From then on each
 * handler writes the user's choice straight into PosNoProvider, which the caller reads back
 * through PosNoProvider or Provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValdeVan.Common;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.FlexList.Base.StaticPosNo;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Controls.StaticPositionNumbers
{
	public partial class ChangeAttributePropertiesDialog : Form
	{
		/// <summary>
		/// Holds the object returned by CreateCopy, not the provider passed in, so every handler
		/// edits only this copy.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StaticPosNoProvider PosNoProvider { get; internal set; }

		/// <summary>The edited provider under the name the position-number control reads.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StaticPosNoProvider Provider { get { return PosNoProvider; } }

		/// <summary>
		/// Set by InitializeControls so that its own Checked and SelectedIndex assignments do not
		/// write back into PosNoProvider; checkBoxFrameText_CheckedChanged does not test it.
		/// </summary>
		private bool m_Initializing = false; // true during UI initialization

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IContentTranslator ContentTranslator { get; set; }

		/// <summary>The content translator under the name the position-number control sets.</summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public IContentTranslator TextTranslator { get { return ContentTranslator; } set { ContentTranslator = value; } }

		/// <summary>
		/// Source of the suggested attribute names; when it is null the user-defined list starts
		/// empty.
		/// </summary>
		private IFlexListObject m_RootObject = null; // we need this to populate the attribute selection list

		/// <summary>
		/// Remembers the last name accepted from AddAttributeNameDialog so reopening that dialog
		/// starts with it.
		/// </summary>
		private string m_AddedAttributeName = null; // the Attribute name of the item added to the attribute selection list

		/// <summary>
		/// A null posNoProvider makes CreateCopy throw. The two populate calls replace the
		/// designer's item lists with typed items.
		/// </summary>
		public ChangeAttributePropertiesDialog(StaticPosNoProvider posNoProvider, IFlexListObject rootObject)
		{
			InitializeComponent();
			ReplaceHelpButton();
			SharedResources.TranslateControls(this);

			PosNoProvider = posNoProvider.CreateCopy();
			m_RootObject = rootObject;

			PopulateFrameStyleComboBox();
			PopulateAlignmentComboBox();
		}

		/// <summary>
		/// None is not offered here; an unchecked checkBoxFrameText stands for it.
		/// </summary>
		private void PopulateFrameStyleComboBox()
		{
			comboBoxFrameStyle.Items.Clear();
			// combobox for attribute value frame
			comboBoxFrameStyle.Items.Add(new FrameStyleItem(FrameStyle.Rectangle, "~MenuItemDrawRectangle"));
			comboBoxFrameStyle.Items.Add(new FrameStyleItem(FrameStyle.RoundedRectangle, "~RoundedRectangle"));
			comboBoxFrameStyle.Items.Add(new FrameStyleItem(FrameStyle.Stadium, "~StadiumShape"));
			comboBoxFrameStyle.Items.Add(new FrameStyleItem(FrameStyle.Ellipse, "~MenuItemDrawEllipse"));
		}

		private void PopulateAlignmentComboBox()
		{
			comboBoxAlignment.Items.Clear();
			// combobox for attribute value text alignment
			comboBoxAlignment.Items.Add(new AlignmentItem(Alignment.North, "~TopAlignment"));
			comboBoxAlignment.Items.Add(new AlignmentItem(Alignment.NorthEast, "~OptionTopRight"));
			comboBoxAlignment.Items.Add(new AlignmentItem(Alignment.East, "~RightAlignment"));
			comboBoxAlignment.Items.Add(new AlignmentItem(Alignment.SouthEast, "~OptionBottomRight"));
			comboBoxAlignment.Items.Add(new AlignmentItem(Alignment.South, "~BottomAlignment"));
			comboBoxAlignment.Items.Add(new AlignmentItem(Alignment.SouthWest, "~OptionBottomLeft"));
			comboBoxAlignment.Items.Add(new AlignmentItem(Alignment.West, "~LeftAlignment"));
			comboBoxAlignment.Items.Add(new AlignmentItem(Alignment.NorthWest, "~OptionTopLeft"));
		}

		private void ReplaceHelpButton()
		{
			SharedResources.ReplaceHelpButton(this, buttonHelp, new CancelEventHandler(buttonHelp_Click));
		}

		/// <summary>
		/// Controls are filled on Load rather than in the constructor, so a ContentTranslator
		/// assigned after construction is still used for the display names.
		/// </summary>
		private void ChangeAttributePropertiesDialog_Load(object sender, EventArgs e)
		{
			InitializeControls();
		}

		private void buttonHelp_Click(object sender, EventArgs e)
		{
			// Open help.
			try
			{
				SharedResources.OpenHelp(this, "static-position-numbers-change-attribute");
			}
			catch (Exception)
			{
				// ignore
			}
		}

		/// <summary>
		/// Only a bare Escape with no modifier keys held closes the dialog; returning true stops
		/// any further key handling.
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			if ((Control.ModifierKeys == Keys.None) && (keyData == Keys.Escape))
			{
				this.Close();
				return true;
			}

			return base.ProcessDialogKey(keyData);
		}

		/// <summary>
		/// Fires on both checking and unchecking, because the two radio buttons toggle each other.
		/// Going back to predefined clears AttributeName; going to user-defined reruns the text
		/// handler with null arguments so the current selection is stored at once.
		/// </summary>
		private void radioButtonUserDefinedAttribute_CheckedChanged(object sender, EventArgs e)
		{
			if (m_Initializing)
			{
				// don't process event during UI initialization.
				return;
			}

			try
			{
				if (radioButtonPredefinedAttribute.Checked)
				{
					comboBoxUserDefinedAttributeName.Enabled = false;
					buttonAddAttribute.Enabled = false;
					PosNoProvider.AttributeName = null;
				}
				else
				{
					comboBoxUserDefinedAttributeName.Enabled = true;
					buttonAddAttribute.Enabled = true;
					comboBoxUserDefinedAttributeName_TextChanged(null, null);
				}
			}
			catch (System.Exception)
			{
				// ignore
			}
		}

		/// <summary>
		/// A selected item supplies its raw AttributeName rather than its display text, which may
		/// be quoted or translated. For example, display "Length [Len]" stores "Len". Text is only
		/// the fallback when nothing typed is selected.
		/// </summary>
		private void comboBoxUserDefinedAttributeName_TextChanged(object sender, EventArgs e)
		{
			if (m_Initializing)
			{
				// don't process event during UI initialization.
				return;
			}

			try
			{
				var selectedItem = comboBoxUserDefinedAttributeName.SelectedItem as AttributeNameDisplayable;
				if (selectedItem != null)
				{
					PosNoProvider.AttributeName = selectedItem.AttributeName;
				}
				else
				{
					PosNoProvider.AttributeName = comboBoxUserDefinedAttributeName.Text;
				}
			}
			catch (System.Exception)
			{
				// ignore
			}
		}

		/// <summary>
		/// Canceling the add dialog or returning an empty name changes nothing. Focus moves to OK
		/// so Enter accepts the new name.
		/// </summary>
		private void buttonAddAttribute_Click(object sender, EventArgs e)
		{
			try
			{
				var form = new AddAttributeNameDialog
				{
					AttributeName = m_AddedAttributeName
				};
				var dialogResult = form.ShowDialog(this);
				if (dialogResult == DialogResult.OK && !string.IsNullOrEmpty(form.AttributeName))
				{
					AddNewUserDefinedAttribute(form.AttributeName);
					m_AddedAttributeName = form.AttributeName;
					ActiveControl = buttonOK;
				}
			}
			catch (System.Exception)
			{
				// ignore
			}
		}

		/// <summary>
		/// The combo is disabled while checkBoxFrameText is unchecked, so this runs for the user
		/// only when a frame is wanted.
		/// </summary>
		private void comboBoxFrameStyle_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (PosNoProvider == null)
			{
				return;
			}

			if (m_Initializing)
			{
				// don't process event during UI initialization.
				return;
			}

			try
			{
				var selectedItem = comboBoxFrameStyle.SelectedItem as FrameStyleItem;
				if (selectedItem != null)
				{
					PosNoProvider.DataSheetEntryFrame = selectedItem.FrameStyle;
				}
			}
			catch (System.Exception)
			{
				// ignore
			}
		}

		private void comboBoxAlignment_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (PosNoProvider == null)
			{
				return;
			}

			if (m_Initializing)
			{
				// don't process event during UI initialization.
				return;
			}

			try
			{
				var selectedItem = comboBoxAlignment.SelectedItem as AlignmentItem;
				if (selectedItem != null)
				{
					PosNoProvider.TextAlignment = selectedItem.Alignment;
				}
			}
			catch (System.Exception)
			{
				// ignore
			}
		}

		/// <summary>
		/// Runs during initialization too. Setting Checked to true there happens before the frame
		/// combo has a selection, so no FrameStyle is written at that point.
		/// </summary>
		private void checkBoxFrameText_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				if (checkBoxFrameText.Checked)
				{
					comboBoxFrameStyle.Enabled = true;
					var selectedItem = comboBoxFrameStyle.SelectedItem as FrameStyleItem;
					if (selectedItem != null)
					{
						PosNoProvider.DataSheetEntryFrame = selectedItem.FrameStyle;
					}
				}
				else
				{
					comboBoxFrameStyle.Enabled = false;
					PosNoProvider.DataSheetEntryFrame = FrameStyle.None;
				}
			}
			catch (System.Exception)
			{
				// ignore
			}
		}

		/// <summary>
		/// With no provider every control keeps its designer state. m_Initializing is reset after
		/// the try block, and any exception is swallowed first, so the flag cannot stay set.
		/// </summary>
		private void InitializeControls()
		{
			if (PosNoProvider == null)
			{
				return;
			}

			try
			{
				m_Initializing = true;

				PopulateAttributeNameComboBox();

				// The read-only box shows the predefined name, translated when a translator is set.
				textBoxAttributeName.Text = ContentTranslator != null ? ContentTranslator.Translate(PosNoProvider.DefaultAttributeName) : PosNoProvider.DefaultAttributeName;
				// Both buttons are set explicitly so exactly one matches HasDefaultAttributeName.
				radioButtonPredefinedAttribute.Checked = PosNoProvider.HasDefaultAttributeName;
				radioButtonUserDefinedAttribute.Checked = !(PosNoProvider.HasDefaultAttributeName);

				// initialize the user defined attribute selection
				if (!PosNoProvider.HasDefaultAttributeName)
				{
					comboBoxUserDefinedAttributeName.Enabled = true;
					buttonAddAttribute.Enabled = true;

					// Matches names ordinally, so "Len" and "len" are different items. A name that
					// the root object did not suggest is inserted at the top as a new entry.
					var selectedItemIndex = -1;

					// find the index of the selected item
					for (int i = 0; i < comboBoxUserDefinedAttributeName.Items.Count; i++)
					{
						var attributeNameDisplayable = comboBoxUserDefinedAttributeName.Items[i] as AttributeNameDisplayable;
						if (attributeNameDisplayable != null && string.Equals(attributeNameDisplayable.AttributeName, PosNoProvider.AttributeName, StringComparison.Ordinal))
						{
							selectedItemIndex = i;
							break;
						}
					}

					// if we didn't find a corresponding item in the combobox we add a new item and select it too.
					if (selectedItemIndex >= 0)
					{
						comboBoxUserDefinedAttributeName.SelectedIndex = selectedItemIndex;
					}
					else
					{
						AddNewUserDefinedAttribute(PosNoProvider.AttributeName);
					}
				}

				// initialize frame style selection
				if (PosNoProvider.DataSheetEntryFrame == FrameStyle.None)
				{
					checkBoxFrameText.Checked = false;
					// Index 1 is RoundedRectangle, the second item added. Checking the box later
					// stores that style through checkBoxFrameText_CheckedChanged.
					comboBoxFrameStyle.SelectedIndex = 1;
					comboBoxFrameStyle.Enabled = false;
				}
				else
				{
					checkBoxFrameText.Checked = true;

					// If no item has the stored style, the combo is left without a selection.
					foreach (var item in comboBoxFrameStyle.Items)
					{
						var frameStyleItem = item as FrameStyleItem;
						if (frameStyleItem != null && frameStyleItem.FrameStyle == PosNoProvider.DataSheetEntryFrame)
						{
							comboBoxFrameStyle.SelectedItem = item;
							break;
						}
					}
				}

				// initialize alignment selection
				foreach (var item in comboBoxAlignment.Items)
				{
					var alignmentItem = item as AlignmentItem;
					if (alignmentItem != null && alignmentItem.Alignment == PosNoProvider.TextAlignment)
					{
						comboBoxAlignment.SelectedItem = item;
						break;
					}
				}
			}
			catch (System.Exception)
			{
				// ignore
			}

			m_Initializing = false;
		}

		/// <summary>
		/// EndUpdate sits after the try/catch, which swallows every exception, so redrawing is
		/// always resumed.
		/// </summary>
		private void PopulateAttributeNameComboBox()
		{
			comboBoxUserDefinedAttributeName.BeginUpdate();
			try
			{
				comboBoxUserDefinedAttributeName.Items.Clear();
				if (PosNoProvider != null && m_RootObject != null)
				{
					// A null or empty result leaves the list empty.
					var attributeNames = PosNoProvider.DetermineSuggestedAttributeNames(m_RootObject);
					if (attributeNames != null && attributeNames.Length > 0)
					{
						var list = new List<AttributeNameDisplayable>(attributeNames.Length);
						foreach (var name in attributeNames)
						{
							var item = CreateAttributeNameDisplayable(name, false);
							list.Add(item);
						}

						// sort them by display name
						list.Sort((c1, c2) => c1.DisplayName.CompareTo(c2.DisplayName));

						// add them to the combobox
						foreach (var item in list)
						{
							comboBoxUserDefinedAttributeName.Items.Add(item);
						}
					}
				}
			}
			catch (System.Exception)
			{
				// ignore
			}
			comboBoxUserDefinedAttributeName.EndUpdate();
		}

		/// <summary>
		/// At most one new entry exists, always at index 0, so adding another replaces the previous
		/// one. Changing the selection changes Text, which runs
		/// comboBoxUserDefinedAttributeName_TextChanged and stores the name unless m_Initializing
		/// is set.
		/// </summary>
		private void AddNewUserDefinedAttribute(string attributeName)
		{
			// check if the first item is the newly added user attribute that is not known from the object yet and remove it first...
			if (comboBoxUserDefinedAttributeName.Items.Count > 0)
			{
				var item = comboBoxUserDefinedAttributeName.Items[0] as AttributeNameDisplayable;
				if (item != null && item.IsNewUserDefinedAttribute == true)
				{
					comboBoxUserDefinedAttributeName.Items.RemoveAt(0);
				}
			}

			// create a new user defined attribute and add it to the first position in the selection
			var itemToAdd = CreateAttributeNameDisplayable(attributeName, true);
			comboBoxUserDefinedAttributeName.Items.Insert(0, itemToAdd);
			comboBoxUserDefinedAttributeName.SelectedIndex = 0;
		}

		/// <summary>
		/// For example, "Len " shows as "'Len '". If the translator turns "Len" into "Length", the
		/// entry shows "Length [Len]", and that text replaces any quoted form. A null attributeName
		/// throws at EndsWith.
		/// </summary>
		private AttributeNameDisplayable CreateAttributeNameDisplayable(string attributeName, bool isNewUserDefinedAttribute)
		{
			string displayName = attributeName;
			if (displayName.EndsWith(" "))
			{
				// Trailing space: quote the name so the space is visible.
				displayName = "'" + displayName + "'";
			}

			if (ContentTranslator != null)
			{
				string translateResult = ContentTranslator.Translate(attributeName);
				if (!string.Equals(attributeName, translateResult, StringComparison.Ordinal))
				{
					displayName = string.Format("{0} [{1}]", translateResult, attributeName);
				}
			}

			return new AttributeNameDisplayable() { AttributeName = attributeName, DisplayName = displayName, IsNewUserDefinedAttribute = isNewUserDefinedAttribute };
		}

		/// <summary>
		/// ToString returns DisplayName because the ComboBox shows each item's ToString.
		/// </summary>
		private sealed class AttributeNameDisplayable
		{
			public string AttributeName { get; set; }
			public string DisplayName { get; set; }
			/// <summary>
			/// determines if the attribute is a new user defined attribute just added via the add attribute dialog.
			/// </summary>
			public bool IsNewUserDefinedAttribute { get; set; }

			public override string ToString()
			{
				return DisplayName;
			}
		}

		/// <summary>
		/// Translates its label once, in the constructor; ToString returns that text for the combo.
		/// </summary>
		private sealed class FrameStyleItem
		{
			public FrameStyle FrameStyle { get; private set; }
			private readonly string m_DisplayString;

			public FrameStyleItem(FrameStyle frameStyle, string translationKey)
			{
				FrameStyle = frameStyle;
				m_DisplayString = SharedResources.TransProg(translationKey, true);
			}

			public override string ToString()
			{
				return m_DisplayString;
			}
		}

		/// <summary>
		/// Translates its label once, in the constructor; ToString returns that text for the combo.
		/// </summary>
		private sealed class AlignmentItem
		{
			public Alignment Alignment { get; private set; }
			private readonly string m_DisplayString;

			public AlignmentItem(Alignment alignment, string translationKey)
			{
				Alignment = alignment;
				m_DisplayString = SharedResources.TransProg(translationKey, true);
			}

			public override string ToString()
			{
				return m_DisplayString;
			}
		}
	}
}
