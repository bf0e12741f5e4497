/*
 * A result cell built from another result cell. Its constructor parses the text content once into
 * a link type, an optional terminal strip and position, and up to five segments marked "(0)" to
 * "(4)", and then clears Content. Text containing "WIRELINK" marks a cable, and anything else
 * stays a plug. Saving writes only a link-cell element with a type attribute, not the base text or
 * object IDs. Equality compares the parsed fields and then defers to the base.
 */
using System;
using System.Text.RegularExpressions;
using System.Xml;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Table.Base;

namespace ValdeVan.FluidTools.FlexList.Base
{
	public class FlexListResultCell_Link : FlexListResultCell
	{
		public string TerminalStrip { get; private set; }
		public string TerminalPos { get; set; }

		/// <summary>
		/// Always length 5, indexed by the marker digit. Slots whose marker is absent stay null.
		/// </summary>
		public string[] EmbeddedLinks { get; private set; }

		/// <summary>
		/// Defaults to plug, the first enum member, unless parsing finds "WIRELINK".
		/// </summary>
		private LinkType m_LinkType;

		public bool IsPlug
		{
			get { return m_LinkType == LinkType.plug; }
		}

		/// <summary>
		/// ParseCellContent reads Content, so it must run before Content is cleared.
		/// </summary>
		public FlexListResultCell_Link(FlexListResultCell template) : base(template)
		{
			EmbeddedLinks = new string[5];
			ParseCellContent();
			Content = null;		// Not needed anymore.
		}

		/// <summary>
		/// Both constructors create a 5-element array, so the loop bound from the copy matches the
		/// new array.
		/// </summary>
		protected FlexListResultCell_Link(FlexListResultCell_Link copy) : base(copy)
		{
			m_LinkType = copy.m_LinkType;
			TerminalStrip = copy.TerminalStrip;
			TerminalPos = copy.TerminalPos;
			EmbeddedLinks = new string[5];
			for (int i = 0; i < copy.EmbeddedLinks.Length; i++)
			{
				EmbeddedLinks[i] = copy.EmbeddedLinks[i];
			}
		}

		public override CellBase CreateCopy()
		{
			return new FlexListResultCell_Link(this);
		}

		/// <summary>
		/// Does not call base.AppendContent, so no text node and no object-ids attribute are
		/// written for link cells.
		/// </summary>
		protected override bool AppendContent(XmlNode parent, bool exportInternalLinkReferences)
		{
			try
			{
				if (parent == null || parent.OwnerDocument == null)
				{
					return false;
				}

				XmlNode linkNode = parent.OwnerDocument.CreateElement(XmlTags.LinkCell);
				linkNode.AddAttribute(XmlTags.Type, GetStringForLinkType(m_LinkType));
				parent.AppendChild(linkNode);

				return true;
			}
			catch (Exception ex)
			{}
			return false;
		}

		/// <summary>
		/// Checks the link fields first, then hands over to the result-cell comparison of IDs,
		/// ContentInfo and text.
		/// </summary>
		public override bool IsEqualTo(CellBase other, bool checkPosition = true)
		{
			try
			{
				FlexListResultCell_Link otherLink = other as FlexListResultCell_Link;
				if (otherLink == null)
				{
					return false;
				}
				if (otherLink == this)
				{
					return true;
				}
				if (m_LinkType != otherLink.m_LinkType)
				{
					return false;
				}
				if (!String.Equals(TerminalStrip, otherLink.TerminalStrip, StringComparison.Ordinal))
				{
					return false;
				}
				if (!String.Equals(TerminalPos, otherLink.TerminalPos, StringComparison.Ordinal))
				{
					return false;
				}
				for (int i = 0; i < EmbeddedLinks.Length; i++)
				{
					if (!String.Equals(EmbeddedLinks[i], otherLink.EmbeddedLinks[i], StringComparison.Ordinal))
					{
						return false;
					}
				}
				return base.IsEqualTo(otherLink, checkPosition);
			}
			catch (Exception ex)
			{}
			return false;
		}

		private enum LinkType
		{
			plug,
			cable,
		}

		private void ParseCellContent()
		{
			try
			{
				string content = this.Content as string;
				if (string.IsNullOrEmpty(content))
				{
					return;
				}
				// An ordinal, case-sensitive substring test: "wirelink" does not make a cable.
				if (content.Contains("WIRELINK"))
				{
					this.m_LinkType = LinkType.cable;
				}

				// Only the first match is used. For "A%X1:12:", the strip cannot cross "%", so the
				// strip is "X1" and the position is "12".
				Match terminalStripMatch = m_TerminalStripRegex.Match(content);
				if (terminalStripMatch.Success)
				{
					TerminalStrip = terminalStripMatch.Groups["TerminalStrip"].Value.Trim();
					TerminalPos = terminalStripMatch.Groups["TerminalPos"].Value.Trim();
				}


				// Each segment starts at the first "(i)" marker and runs up to the next "(" or the
				// end of the text. "K(0)ab(1)cd" gives slot 0 "(0)ab" and slot 1 "(1)cd".
				for (int i = 0; i < 5; i++)
				{
					int index = content.IndexOf(string.Format("({0})", i));
					if (index == -1)
					{
						continue;
					}
					// look for the next "(" after this index
					int endIndex = content.IndexOf('(', index + 1);
					if (endIndex == -1)
					{
						endIndex = content.Length;
					}
					if (endIndex > index)
					{
						string subPartId = content.Substring(index, endIndex - index);
						EmbeddedLinks[i] = subPartId;
					}
				}
			}
			catch (Exception)
			{}
		}

		/// <summary>
		/// The strings match the enum member names, and any other value falls back to "plug".
		/// </summary>
		private string GetStringForLinkType(LinkType linkType)
		{
			switch (linkType)
			{
				case LinkType.plug:
					return "plug";
				case LinkType.cable:
					return "cable";
			}
			return LinkType.plug.ToString();
		}

		/// <summary>
		/// Built once per type. The lazy strip excludes "%" and must be followed by ":digits:".
		/// </summary>
		private static readonly Regex m_TerminalStripRegex = new Regex(@"(?<TerminalStrip>[^%]+?):(?<TerminalPos>[0-9]+):");

		private static class XmlTags
		{
			public static string LinkCell = "link-cell";
			public static string Type = "type";
		}
	}
}
