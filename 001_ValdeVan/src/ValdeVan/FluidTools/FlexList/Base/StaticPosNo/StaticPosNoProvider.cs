/*
 * Hands out position numbers for parts-list objects identified by ftIDs. It keeps an internal
 * grouped list definition whose "group" columns act as product criteria, and a StaticPosNoCache of
 * the grouped rows built from it. The numbering methods first refresh the cache from a root
 * object, then walk its entries, write PosNo values back into them and return a map from each
 * object's ftID to a PosNoAttribute. New numbers come from PosNoFactory by index. All column
 * indices are recomputed from headings, group functions and tags on every read, so each edit to
 * criterion columns pushes fresh indices into the cache. Most methods catch every exception and
 * answer null, false, -1 or an empty list.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using ValdeVan.Common;
using ValdeVan.FluidTools.FlexList.Base;
using ValdeVan.FluidTools.Table.Base;
using ValdeVan.FluidTools.FlexList.Base.ListSupport;

namespace ValdeVan.FluidTools.FlexList.Base.StaticPosNo
{
	/// <summary>
	/// Provides position numbers for parts list entries based on an internal list definition
	/// whose group columns serve as product criteria.
	/// </summary>
	public class StaticPosNoProvider
	{
		// ========================================
		/// <summary>
		/// Default column width used for the columns of the internal list definition.
		/// </summary>
		public static int DefaultAttributeColumnWidth { get; set; } = 100;

		// ========================================

		public class PosNoAttribute
		{
			public string Name { get; set; }
			public string Value { get; set; }
			public string Comment { get; set; }

			public PosNoAttribute(string name, string value, string comment)
			{
				Name = name;
				Value = value;
				Comment = comment;
			}

			protected PosNoAttribute(PosNoAttribute copy)
			{
				Name = copy.Name;
				Value = copy.Value;
				Comment = copy.Comment;
			}

			public PosNoAttribute CreateCopy()
			{
				return new PosNoAttribute(this);
			}

			override public string ToString()
			{
				// Null parts print as the text "null", so an entry might read "~PosNo = 3
				// [<auto>]".
				return String.Format("{0} = {1} [{2}]", Name ?? "null", Value ?? "null", Comment ?? "null");
			}
		}

		public class RenumberSettings
		{
			/// <summary>
			/// When set, Renumber also gives new numbers to entries marked user-defined instead of
			/// skipping them and reserving their numbers.
			/// </summary>
			public bool ResetUserDefined { get; set; }
			/// <summary>
			/// When set, Renumber skips entries that already carry a number and reserves those
			/// numbers, so only unnumbered entries receive new ones.
			/// </summary>
			public bool ExcludeNumbersOfIdentifiable { get; set; }

			public RenumberSettings()
			{}

			protected RenumberSettings(RenumberSettings copy)
			{
				ResetUserDefined = copy.ResetUserDefined;
				ExcludeNumbersOfIdentifiable = copy.ExcludeNumbersOfIdentifiable;
			}

			public RenumberSettings CreateCopy()
			{
				return new RenumberSettings(this);
			}
		}

		// ========================================

		private readonly static string UserDefinedHeader = "user-defined";

		/// <summary>
		/// Assigned only in the constructors. All index properties below are derived from this
		/// definition's columns.
		/// </summary>
		protected readonly FlexListDefinition m_ListDefinitionForPosNoGeneration = null;
		/// <summary>
		/// Stays null until PosNoFactory is first read.
		/// </summary>
		private IPosNoInitialIndexFactory m_PosNoFactory = null;
		/// <summary>
		/// Null or empty means AttributeName falls back to DefaultAttributeName.
		/// </summary>
		private string m_AttributeName  = null;
		/// <summary>
		/// Holds the cache values of removed criterion columns, keyed by GetIdentifier (heading
		/// plus content). Re-inserting a column with the same key restores its values. It is
		/// emptied on every NotifyPosNoCacheToUpdate(rootObject).
		/// </summary>
		private Dictionary<string, List<string>> m_PreservedCriteriaColumnContentsCache = null;

		/// <summary>
		/// Name of the attribute for which unique position numbers are to be generated.
		/// </summary>
		public string AttributeName
		{
			get
			{
				if (String.IsNullOrEmpty(m_AttributeName))
				{
					return DefaultAttributeName;
				}
				return m_AttributeName;
			}
			set
			{
				// SetAttributeName also renames the position-number column and rewrites its
				// content expression when that column exists.
				SetAttributeName(value); // also updates column if created accordingly
			}
		}

		public bool HasDefaultAttributeName
		{
			// SetAttributeName stores null when given the default name, so this stays true in that
			// case.
			get { return String.IsNullOrEmpty(m_AttributeName); }
		}

		/// <summary>
		/// Indicates whether position number attribute evaluation is configured.
		/// </summary>
		public bool EvaluatePosNo { get; set; }

		/// <summary>
		/// Indicates whether the evaluation of the maximum position number (initial index search) replaces
		/// position numbers that are configured manually.
		/// </summary>
		public bool ConsiderMaximumPosNoOfEntriesWithUserDefinedPosNo { get; set; }

		/// <summary>
		/// Indicates whether the evaluation of the maximum position number (initial index search) is extended to entries that are
		/// marked to not be identifyable.
		/// </summary>
		public bool ConsiderMaximumPosNoOfEntriesNotIdentifiable { get; set; } = true;

		/// <summary>
		/// Object used to increment position numbers.
		/// </summary>
		public IPosNoInitialIndexFactory PosNoFactory
		{
			get
			{
				if (m_PosNoFactory == null)
				{
					// Created on first read, so a null set through the setter is replaced by a
					// fresh numberer with empty prefix and postfix on the next access.
					m_PosNoFactory = new SimpleNumberer() { Prefix="", Postfix="" };
				}

				return m_PosNoFactory;
			}
			set { m_PosNoFactory = value; }
		}

		/// <summary>
		/// The position in m_ListDefinitionForPosNoGeneration of the position number attribute column.
		/// </summary>
		public int PosNoAttributeColumn
		{
			get
			{
				if (m_ListDefinitionForPosNoGeneration != null)
				{
					// Found by heading, so the result follows AttributeName. It is -1 when no
					// heading matches.
					return m_ListDefinitionForPosNoGeneration.View.GetAllColumnHeadings().IndexOf(AttributeName);
				}
				return -1;
			}
		}
		/// <summary>
		/// Columns used for product criteria evaluation (mandatory and optional).
		/// </summary>
		public int[] ProductCriterionColumns
		{
			get
			{
				// Rebuilt on every read. For the default layout this yields columns 2 to 6;
				// MandatoryProductCriterionColumns gives 2 and 3, and
				// OptionalProductCriterionColumns gives 4, 5 and 6.
				List<int> columns = new List<int>();
				if (m_ListDefinitionForPosNoGeneration != null)
				{
					for (int c = 0; c < m_ListDefinitionForPosNoGeneration.View.Columns.Count; c++)
					{
						if (IsProductCriterionColumn(c))
						{
							columns.Add(c);
						}
					}
				}
				return columns.ToArray();
			}
		}
		/// <summary>
		/// Columns used for product criteria evaluation of type mandatory.
		/// </summary>
		public int[] MandatoryProductCriterionColumns
		{
			get
			{
				List<int> columns = new List<int>();
				if (m_ListDefinitionForPosNoGeneration != null)
				{
					for (int c = 0; c < m_ListDefinitionForPosNoGeneration.View.Columns.Count; c++)
					{
						if (IsProductCriterionColumn(c) && IsRequiredProductCriterion(c))
						{
							columns.Add(c);
						}
					}
				}
				return columns.ToArray();
			}
		}
		/// <summary>
		/// Columns used for product criteria evaluation of type optional.
		/// </summary>
		public int[] OptionalProductCriterionColumns
		{
			get
			{
				List<int> columns = new List<int>();
				if (m_ListDefinitionForPosNoGeneration != null)
				{
					for (int c = 0; c < m_ListDefinitionForPosNoGeneration.View.Columns.Count; c++)
					{
						if (IsProductCriterionColumn(c) && !IsRequiredProductCriterion(c))
						{
							columns.Add(c);
						}
					}
				}
				return columns.ToArray();
			}
		}
		/// <summary>
		/// Index of the hidden column that marks user-defined position numbers.
		/// </summary>
		public int GenerationExclusionIndicatorColumn
		{
			get
			{
				if (m_ListDefinitionForPosNoGeneration != null)
				{
					// Located by its "user-defined" heading; in the default layout this is column
					// 1.
					return m_ListDefinitionForPosNoGeneration.View.GetAllColumnHeadings().IndexOf(UserDefinedHeader);
				}
				return -1;
			}
		}

		public FlexListColumnProperties[] Columns
		{
			get
			{
				if (m_ListDefinitionForPosNoGeneration == null)
				{
					return new FlexListColumnProperties[] {};
				}

				// Collected into a new array, so callers can't add or remove columns of the view
				// through it.
				List<FlexListColumnProperties> colProps = new List<FlexListColumnProperties>(m_ListDefinitionForPosNoGeneration.View.Columns.Count);
				foreach (FlexListColumnProperties cp in m_ListDefinitionForPosNoGeneration.View.Columns)
				{
					colProps.Add(cp);
				}

				return colProps.ToArray();
			}
		}

		public FlexListDefinition ListDefinitionForPosNoGeneration
		{
			// Hands out a trimmed copy meant for display; changes made to the returned definition
			// do not reach the provider.
			get
			{
				if (m_ListDefinitionForPosNoGeneration == null)
				{
					return null;
				}

				try
				{
					// Working on a copy keeps the internal definition, including its marker
					// column, unchanged. Any exception while trimming makes the getter return
					// null.
					FlexListDefinition definition = m_ListDefinitionForPosNoGeneration.CreateCopy();

					// remove hidden UserDefinedColumn
					definition.View.Columns.RemoveAt(GenerationExclusionIndicatorColumn);

					// reset the borders of all cells
					foreach (CellBase cell in definition.View.Cells)
					{
						cell.Borders.ApplyEntireBorder(CellBorder.Default.CreateCopy());
					}

					definition.View.CellStyle.FontSize = 8.0f;

					// return copy without UserDefinedColumn and with default cell borders
					return definition;
				}
				catch (Exception)
				{}
				return null;
			}
		}

		// internal list to determine position numbers
		private StaticPosNoCache m_PosNoCache = null;

		/// <summary>
		/// Provides access to the internal position number cache.
		/// </summary>
		public StaticPosNoCache StaticPosNoCache
		{
			get
			{
				return m_PosNoCache;
			}
			protected set
			{
				m_PosNoCache = value;
			}
		}

		/// <summary>
		/// This is the default name of the position number attribute.
		/// </summary>
		public string DefaultAttributeName { get; } = "~PosNo";

		/// <summary>
		/// Used as the Comment of every PosNoAttribute this class creates.
		/// </summary>
		private string m_DefaultAlternativeName = "<auto>";

		/// <summary>
		/// Default name of the alternative name attribute.
		/// </summary>
		public string DefaultAlternativeName
		{
			get { return m_DefaultAlternativeName; }
		}

		public Alignment TextAlignment { get; set; } = Alignment.NorthWest;

		public DataSheetEntryFrame DataSheetEntryFrame { get; set; } = DataSheetEntryFrame.RoundedRectangle;


		/// <summary>
		/// Indicates whether position numbers are determined on request.
		/// </summary>
		public bool StorePositionNumbers { get; set; } = true;

		/// <summary>
		/// Indicates whether the position numbers are shown at the objects in the drawing.
		/// </summary>
		public bool DoDisplay { get; set; }

		/// <summary>
		/// Indicates whether new objects get their position number without being asked for.
		/// </summary>
		public bool AssignAutomatically { get; set; }

		/// <summary>
		/// Indicates whether numbers already given are kept when the list is numbered again.
		/// </summary>
		public bool KeepOldNumbers { get; set; }

		/// <summary>
		/// Empties the cache: it keeps the header rows of the internal list and no entry.
		/// </summary>
		public void ClearCache()
		{
			FlexListView content = null;
			if (m_ListDefinitionForPosNoGeneration != null && m_ListDefinitionForPosNoGeneration.View != null)
			{
				// The view is copied so that trimming rows cannot alter the list definition
				// itself.
				content = m_ListDefinitionForPosNoGeneration.View.CreateCopy();
				int headerRows = content.GetNumberOfHeaderRows();
				// Rows are removed from the end until only the header rows remain; with 2 header
				// rows and 7 rows in total, 5 rows are removed.
				while (content.Rows.Count > headerRows)
				{
					content.Rows.RemoveAt(content.Rows.Count - 1);
				}
			}
			// When there is no definition or view, the new cache is built from a null view.
			StaticPosNoCache = new StaticPosNoCache(content, PosNoAttributeColumn, MandatoryProductCriterionColumns, OptionalProductCriterionColumns, GenerationExclusionIndicatorColumn);
		}


		#region The members under the program's short names
		/// <summary>
		/// Forwards both get and set to DataSheetEntryFrame.
		/// </summary>
		public FrameShape _f6057_ { get { return DataSheetEntryFrame; } set { DataSheetEntryFrame = value; } }
		/// <summary>
		/// Forwards both get and set to PosNoFactory, including its lazy creation.
		/// </summary>
		public IPosNoInitialIndexFactory PosNoNumberer { get { return PosNoFactory; } set { PosNoFactory = value; } }
		/// <summary>
		/// Same as NotifyPosNoCacheToUpdate(rootObject).
		/// </summary>
		public void _f6064_(IFlexListObject rootObject) { NotifyPosNoCacheToUpdate(rootObject); }
		#endregion

		public StaticPosNoProvider(string defaultAttributeName) : base()
		{
			// A null or empty argument keeps "~PosNo" as the default name.
			if (!String.IsNullOrEmpty(defaultAttributeName))
			{
				DefaultAttributeName = defaultAttributeName;
			}

			// Order matters: the default definition uses AttributeName for its first column, and
			// the cache reads every column index from the definition, so the name must be set
			// before the definition and the definition before the cache.
			m_ListDefinitionForPosNoGeneration = CreateDefaultListDefinitionForPosNoGeneration();

			StaticPosNoCache = new StaticPosNoCache(PosNoAttributeColumn, MandatoryProductCriterionColumns, OptionalProductCriterionColumns, GenerationExclusionIndicatorColumn);
		}

		protected StaticPosNoProvider(StaticPosNoProvider copy) : base()
		{
			// An exception at any step skips the remaining assignments, leaving those fields at
			// their defaults (null cache and definition included).
			try
			{
				DefaultAttributeName = copy.DefaultAttributeName;
				m_AttributeName = copy.m_AttributeName;
				EvaluatePosNo = copy.EvaluatePosNo;
				StorePositionNumbers = copy.StorePositionNumbers;
				ConsiderMaximumPosNoOfEntriesWithUserDefinedPosNo = copy.ConsiderMaximumPosNoOfEntriesWithUserDefinedPosNo;
				ConsiderMaximumPosNoOfEntriesNotIdentifiable = copy.ConsiderMaximumPosNoOfEntriesNotIdentifiable;
				TextAlignment = copy.TextAlignment;
				DataSheetEntryFrame = copy.DataSheetEntryFrame;
				DoDisplay = copy.DoDisplay;
				AssignAutomatically = copy.AssignAutomatically;
				KeepOldNumbers = copy.KeepOldNumbers;

				// Cache, definition and numberer are taken through their CreateCopy methods.
				// Reading copy.PosNoFactory creates a default numberer on the source if it had
				// none.
				StaticPosNoCache = copy.StaticPosNoCache.CreateCopy();

				m_ListDefinitionForPosNoGeneration = copy.m_ListDefinitionForPosNoGeneration.CreateCopy();
				PosNoFactory = copy.PosNoFactory.CreateCopy();
			}
			catch (Exception exc)
			{
			}
		}

		public StaticPosNoProvider CreateCopy()
		{
			return new StaticPosNoProvider(this);
		}

		/// <summary>
		/// Builds the default layout: position number (0), hidden marker (1), part number,
		/// supplier, ident code 1, ident code 2, custom part number (2 to 6), then quantity (7),
		/// designation (8) and location (9).
		/// </summary>
		internal virtual FlexListDefinition CreateDefaultListDefinitionForPosNoGeneration()
		{
			try
			{
				FlexListDefinition definition = new FlexListDefinition();
				// Grouped, sorted output is what lets one cache entry stand for all objects of the
				// same product.
				definition.SideBySide = true;
				definition.SortResult = true;
				definition.AlwaysVisibleForked = true;
				definition.AlwaysVisibleSingularized = true;

				definition.Ident = "static-pos-nr-list";
				definition.Name = "Internal list for pos.no. creation.";

				// select objects that are displayed in parts lists
				List<FlexListFilterCriterion> criteria = new List<FlexListFilterCriterion>(1) { new FlexListFilterCriterion() { Property = "display-in-parts-list", Operator = FilterOperator.EQ, Value = "true" } };
				// Seven object kinds are selected, each through a filter built on the same
				// criteria list, which keeps only objects whose display-in-parts-list property
				// equals "true".
				definition.ObjectSelection.Add(new FlexListObjectSelection("main-component") { Filter = new Filter("", criteria) });
				definition.ObjectSelection.Add(new FlexListObjectSelection("sub-component") { Filter = new Filter("", criteria) });
				definition.ObjectSelection.Add(new FlexListObjectSelection("pneumatic-line") { Filter = new Filter("", criteria) });
				definition.ObjectSelection.Add(new FlexListObjectSelection("hydraulic-line") { Filter = new Filter("", criteria) });
				definition.ObjectSelection.Add(new FlexListObjectSelection("electrical-line") { Filter = new Filter("", criteria) });
				definition.ObjectSelection.Add(new FlexListObjectSelection("terminal-strip") { Filter = new Filter("", criteria) });
				definition.ObjectSelection.Add(new FlexListObjectSelection("cable") { Filter = new Filter("", criteria) });

				// select criteria columns (preset content and header)

				// the first column is always the position number column
				FlexListColumnProperties posNoColumn = (FlexListColumnProperties)definition.View.Columns[0];
				// The first column is assumed to exist in a new definition. Its group function
				// "min" aggregates the user-attribute values of the grouped objects, and
				// SetAttributeName rewrites this heading and the matching content later.
				posNoColumn.Heading = AttributeName;
				posNoColumn.GroupFunction = "min";
				posNoColumn.Width = DefaultAttributeColumnWidth * 0.75;
				definition.View.SetColumnContent(0, "user-attribute[" + AttributeName + "]");

				// Insert() without an index appends, which is why the content is set at Count - 1.
				// This marker column has empty content and a quarter width (25 with the default
				// width of 100).
				FlexListColumnProperties userDefinedColumn = (FlexListColumnProperties)definition.View.Columns.Insert();
				userDefinedColumn.Heading = UserDefinedHeader;
				userDefinedColumn.GroupFunction = "min";
				userDefinedColumn.Width = DefaultAttributeColumnWidth / 4;
				definition.View.SetColumnContent(definition.View.Columns.Count - 1, "");

				// Part number and supplier are mandatory criteria; the ident codes and custom part
				// number are optional. Widths are 100, 75, 100, 100 and 110 for the default width.
				AddDefaultCriterionColumn(definition, "~DKIPartNumber", true, DefaultAttributeColumnWidth);
				AddDefaultCriterionColumn(definition, "~DKISupplier", true, DefaultAttributeColumnWidth * 0.75);
				AddDefaultCriterionColumn(definition, "~DKIIdentCode1", false, DefaultAttributeColumnWidth);
				AddDefaultCriterionColumn(definition, "~DKIIdentCode2", false, DefaultAttributeColumnWidth);
				AddDefaultCriterionColumn(definition, "~DKICustomPartNumber", false, DefaultAttributeColumnWidth * 1.1);

				// Group function "sum" adds up the quantities of the objects in one group. It is
				// not "group", so this column is not a criterion.
				FlexListColumnProperties totalQuantityColumn = (FlexListColumnProperties)definition.View.Columns.Insert();
				totalQuantityColumn.Heading = "~ColumnHeaderNumberOfItems";
				totalQuantityColumn.GroupFunction = "sum";
				totalQuantityColumn.Width = DefaultAttributeColumnWidth / 2;
				definition.View.SetColumnContent(definition.View.Columns.Count - 1, "quantity");

				// Group function "list" collects the designations of all grouped objects.
				FlexListColumnProperties designationColumn = (FlexListColumnProperties)definition.View.Columns.Insert();
				designationColumn.Heading = "~ObjectID";
				designationColumn.GroupFunction = "list";
				designationColumn.Width = DefaultAttributeColumnWidth * 1.25;
				definition.View.SetColumnContent(definition.View.Columns.Count - 1, "designation");

				// After this column the layout has ten columns, so the sort below uses column
				// indices 2, 3 and Count - 2 = 8.
				FlexListColumnProperties locationColumn = (FlexListColumnProperties)definition.View.Columns.Insert();
				locationColumn.Heading = "~TitleLocation";
				locationColumn.GroupFunction = "list";
				locationColumn.Width = DefaultAttributeColumnWidth;
				definition.View.SetColumnContent(definition.View.Columns.Count - 1, "location");

				// set sort criteria and order to return an expected result
				definition.View.Sorting.Levels.Add(0, new FlexListSortCriteriaList { new FlexListSortCriterion(2), new FlexListSortCriterion(3), new FlexListSortCriterion(definition.View.Columns.Count - 2) });	// sort criteria: part number, supplier, designation
		
				return definition;
			}
			catch (Exception exc)
			{}
			// The constructor then stores null as the definition.
			return null;
		}

		private void AddDefaultCriterionColumn(FlexListDefinition flexListDefinition, string heading, bool isMandatoryCriterion, double width)
		{
			// Routing through ProductCriterion makes the column content its DefaultValueFormula.
			ProductCriterion criterion = new ProductCriterion() { Attribute=heading, Required=isMandatoryCriterion, ColumnWidth=width };
			FlexListColumnProperties column = (FlexListColumnProperties)flexListDefinition.View.Columns.Insert();
			column.Heading = criterion.Attribute;
			column.GroupFunction = "group";
			column.Width = criterion.ColumnWidth;
			// The Tag holds the mandatory flag that IsRequiredProductCriterion reads back; the
			// group function "group" is what marks this column as a criterion.
			column.Tag = criterion.Required;
			flexListDefinition.View.SetColumnContent(flexListDefinition.View.Columns.Count - 1, criterion.DefaultValueFormula);
		}

		/// <summary>
		/// Determines whether this StaticPositionNumberGenerator is equal to another one.
		/// If compareOnlyUserDefinedAndUnusedEntriesWithinTheCache is true, then the caches
		/// are only evaluated for unused and user-defined cache entries.
		/// </summary>
		/// <param name="other"></param>
		/// <param name="compareOnlyUserDefinedAndUnusedEntriesWithinTheCache"></param>
		/// <returns></returns>
		public bool IsEqualTo(StaticPosNoProvider other, bool compareOnlyUserDefinedAndUnusedEntriesWithinTheCache = false)
		{
			try
			{
				// checking special cases
				if (other == null)
				{
					return false;
				}

				// Checking for the same instance avoids the deeper comparisons when both
				// references point to one object.
				if (Object.ReferenceEquals(this, other))
				{
					return true;
				}
				
				// checking simple properties
				if (EvaluatePosNo != other.EvaluatePosNo)
				{
					return false;
				}

				if (ConsiderMaximumPosNoOfEntriesWithUserDefinedPosNo != other.ConsiderMaximumPosNoOfEntriesWithUserDefinedPosNo)
				{
					return false;
				}

				if (TextAlignment != other.TextAlignment)
				{
					return false;
				}

				if (DataSheetEntryFrame != other.DataSheetEntryFrame)
				{
					return false;
				}

				if (StorePositionNumbers != other.StorePositionNumbers)
				{
					return false;
				}

				if (DoDisplay != other.DoDisplay || AssignAutomatically != other.AssignAutomatically || KeepOldNumbers != other.KeepOldNumbers)
				{
					return false;
				}

				if (ConsiderMaximumPosNoOfEntriesNotIdentifiable != other.ConsiderMaximumPosNoOfEntriesNotIdentifiable)
				{
					return false;
				}

				// checking inner entities of simple properties
				if (!PosNoFactory.IsEqualTo(other.PosNoFactory))
				{
					return false;
				}

				if (StaticPosNoCache == null && other.StaticPosNoCache != null)
				{
					return false;
				}

				// The flag is passed on so that HasDefaultSettings can compare caches by their
				// unused and user-defined entries only.
				if (StaticPosNoCache != null && !StaticPosNoCache.IsEqualTo(other.StaticPosNoCache, compareOnlyUserDefinedAndUnusedEntriesWithinTheCache))
				{
					return false;
				}
				if (m_ListDefinitionForPosNoGeneration == null && other.m_ListDefinitionForPosNoGeneration != null)
				{
					return false;
				}
				if (m_ListDefinitionForPosNoGeneration != null && !m_ListDefinitionForPosNoGeneration.IsEqualTo(other.m_ListDefinitionForPosNoGeneration))
				{
					return false;
				}
				return true;
			}
			catch (Exception exc)
			{}
			// Any exception during the comparison is reported as "not equal".
			return false;
		}

		/// <summary>
		/// Returns a dictionary indexed by the ftIDs of the corresponding root object and contains the PosNo and the comment.
		/// </summary>
		/// <param name="ftObjectIDs">Provides the search criterion; if empty, null is returned.</param>
		/// <param name="rootObject">May be the root of the assembly or parts list whose items are to be evaluated.</param>
		/// <returns></returns>
		public Dictionary<long, PosNoAttribute> DeterminePositionNumbersFor(long[] ftObjectIDs, IFlexListObject rootObject)
		{
			// Each guard returns null, so a null result means either nothing to do or a failure.
			if (ftObjectIDs == null || ftObjectIDs.Length == 0)
			{
				return null;
			}
			if (rootObject == null)
			{
				return null;
			}
			if (!EvaluatePosNo)
			{
				return null;
			}
			if (!StorePositionNumbers)
			{
				return null;
			}

			try
			{
				// The cache must be current before numbering, or newly added objects would have no
				// entry.
				NotifyPosNoCacheToUpdate(rootObject);

				// New numbers continue after the highest existing one: if the entries hold numbers
				// up to index 7, the first new number is built from index 8.
				int posNoFactoryInitialIndex = EvaluateMaximumPosNo();

				Dictionary<long, PosNoAttribute> posNos = new Dictionary<long, PosNoAttribute>();
				foreach (StaticPosNoCacheEntry cachedItem in StaticPosNoCache)
				{
					List<long> ftIDs = cachedItem.GetCellTags();

					if (ftIDs == null || ftIDs.Count == 0)
					{
						continue;	// list should never be empty
					}

					if (!cachedItem.ContainsValidCriteria())
					{
						continue;	// no position numbers are generated for fallback entries
					}

					// An entry that already has a number keeps it; only an empty number triggers a
					// new one.
					string posNo = cachedItem.PosNo;
					bool positionNumberEvaluated = false;

					foreach (long ftObjectID in ftObjectIDs)
					{
						if (!ftIDs.Contains(ftObjectID))
						{
							continue;
						}

						// The new number is stored on the entry right away, so further requested
						// IDs of the same entry reuse it instead of drawing another.
						if (String.IsNullOrEmpty(posNo))
						{
							posNo = GetNextPosNo(ref posNoFactoryInitialIndex);
							positionNumberEvaluated = true;
							cachedItem.PosNo = posNo;
						}

						// A repeated ftID makes Dictionary.Add throw; the catch then turns the
						// whole call into null.
						posNos.Add(ftObjectID, new PosNoAttribute(AttributeName, posNo, DefaultAlternativeName));
					}

					// When a number was newly made, every other object of the same group is added
					// too, so they can all receive it. For an entry with tags 10, 11 and 12 and a
					// request for 11 only, the result holds 10, 11 and 12.
					if (positionNumberEvaluated)
					{
						foreach (long ftObjectID in ftIDs)
						{
							if (!posNos.ContainsKey(ftObjectID))
							{
								posNos.Add(ftObjectID, new PosNoAttribute(AttributeName, posNo, DefaultAlternativeName));
							}
						}
					}
				}

				return posNos;
			}
			catch (Exception exc)
			{}
			return null;
		}

		/// <summary>
		/// Assigns new position numbers to the cached entries. Settings may be null.
		/// </summary>
		/// <param name="settings"></param>
		/// <returns></returns>
		public Dictionary<long, PosNoAttribute> Renumber(IFlexListObject rootObject, RenumberSettings settings)
		{
			if (rootObject == null)
			{
				return null;
			}
			if (!EvaluatePosNo)
			{
				return null;
			}
			if (m_ListDefinitionForPosNoGeneration == null)
			{
				return null;
			}

			// Default settings (both flags false) renumber every entry that is not user-defined.
			if (settings == null)
			{
				settings = new RenumberSettings();
			}

			try
			{
				NotifyPosNoCacheToUpdate(rootObject);

				// iterate over all commercialized/atomic children and
				// set new position numbers

				int posNoFactoryInitialIndex = 0;
				// Numbers that survive this run are reserved, so no new number may equal one of
				// them.
				List<string> userPosNos = EvaluateAllPresetPosNos(settings);

				Dictionary<long, PosNoAttribute> posNos = new Dictionary<long, PosNoAttribute>();
				foreach (StaticPosNoCacheEntry cachedItem in StaticPosNoCache)
				{
					// Kept user-defined entries keep their numbers and are left out of the result.
					if (cachedItem.UserDefined && !settings.ResetUserDefined)
					{
						continue;
					}

					if (settings.ExcludeNumbersOfIdentifiable && !String.IsNullOrEmpty(cachedItem.PosNo))
					{
						continue;
					}

					bool criterionOfFallbackSolution = false;
					string posNo = null;
					// The loop draws the next numbers until one is not reserved, trying at most
					// userPosNos.Count + 1 times. If the numerals for indices 2 and 3 are reserved
					// and the last index used was 1, the entry gets the numeral for index 4.
					if (cachedItem.ContainsValidCriteria())
					{
						int n = 0;
						do
						{
							posNo = GetNextPosNo(ref posNoFactoryInitialIndex);
							if (userPosNos.Contains(posNo))
							{
								posNo = null;
							}
							n++;
						}
						while (posNo == null && n <= userPosNos.Count);
					}
					else
					{
						// Fallback entries leave posNo null, so their cached number is cleared and
						// null is reported for their objects.
						criterionOfFallbackSolution = true;
					}

					cachedItem.PosNo = posNo;
					// An ftID found under two entries would make Add throw, and the call returns
					// null.
					foreach (long ftID in cachedItem.GetCellTags())
					{
						posNos.Add(ftID, new PosNoAttribute(AttributeName, posNo, DefaultAlternativeName));
					}
				}

				return posNos;
			}
			catch (Exception exc)
			{}
			return null;
		}

		/// <summary>
		/// Gives posNo to every object grouped with the reference object and marks that entry
		/// user-defined, so Renumber keeps and reserves it.
		/// </summary>
		public Dictionary<long, PosNoAttribute> IdentifySameProductsToSetUserDefinedPosNo(long referenceFtObjectID, string posNo, IFlexListObject rootObject)
		{
			if (rootObject == null)
			{
				return null;
			}
			if (!EvaluatePosNo)
			{
				return null;
			}

			try
			{
				// iterate over all commercialized/atomic children and
				// set new position numbers

				NotifyPosNoCacheToUpdate(rootObject);

				Dictionary<long, PosNoAttribute> posNos = new Dictionary<long, PosNoAttribute>();
				foreach (StaticPosNoCacheEntry cachedItem in StaticPosNoCache)
				{
					List<long> ftIDs = cachedItem.GetCellTags();

					if (ftIDs == null || ftIDs.Count == 0 || !ftIDs.Contains(referenceFtObjectID))
					{
						continue;
					}

					if (!cachedItem.ContainsValidCriteria())
					{
						// Nothing has been added yet at this point, so the returned map is empty.
						return posNos; // no `map` available, so that only the reference entry can be returned
					}

					cachedItem.UserDefined = true;
					cachedItem.PosNo = posNo;
					foreach (long ftID in ftIDs)
					{
						posNos.Add(ftID, new PosNoAttribute(AttributeName, posNo, DefaultAlternativeName));
					}

					// Only the first entry containing the reference ID is changed.
					break;
				}

				return posNos;
			}
			catch (Exception exc)
			{}
			return null;
		}

		public Dictionary<long, PosNoAttribute> IdentifyChangesNeededToReachConsistenPositionNumbers(IFlexListObject rootObject, out List<string> changedEntries)
		{
			// Assigned first so the out parameter is set even on the early returns.
			changedEntries = new List<string>(0);

			if (rootObject == null)
			{
				return null;
			}

			if (!EvaluatePosNo)
			{
				return null;
			}

			if (m_ListDefinitionForPosNoGeneration == null)
			{
				return null;
			}
			
			try
			{
				// Group-evaluation prevents quantities of Aggregation-groups from being evaluated (they will be overwritten).
				// To be able to correctly evaluate product criteria, a copy of the listdefinition is required.
				FlexListDefinition customListDefinition = m_ListDefinitionForPosNoGeneration.CreateCopy();
				
				(customListDefinition.View.Columns[PosNoAttributeColumn] as FlexListColumnProperties).GroupFunction = "group";
				// The evaluated list is separate from the provider's cache, which this method only
				// reads.
				StaticPosNoCache list = StaticPosNoCache.EvaluateList(customListDefinition, rootObject);

				Dictionary<long, PosNoAttribute> posNos = new Dictionary<long, PosNoAttribute>();
				foreach (StaticPosNoCacheEntry item in list)
				{
					StaticPosNoCacheEntry entry;
					if (StaticPosNoCache.TryGetEntry(item, out entry))
					{
						// Ordinal comparison; rows whose number already matches the cached one
						// produce nothing.
						if (!String.Equals(item.PosNo, entry.PosNo, StringComparison.Ordinal))
						{
							foreach (long ftID in item.GetCellTags())
							{
								// Each object in a differing row is mapped to the number stored in
								// the cache.
								posNos.Add(ftID, new PosNoAttribute(AttributeName, entry.PosNo, DefaultAlternativeName));
							}
							changedEntries.Add(entry.GetDisplayString());
						}
					}
				}

				return posNos;
			}
			catch (Exception exc)
			{}
			return null;
		}

		/// <summary>
		/// Triggers an update of the internal cache.
		/// </summary>
		public void NotifyPosNoCacheToUpdate()
		{
			// Refreshes with no root object, leaving the preserved column values in place.
			StaticPosNoCache.Update(m_ListDefinitionForPosNoGeneration, null, ConsiderMaximumPosNoOfEntriesNotIdentifiable);
		}

		public void NotifyPosNoCacheToUpdate(IFlexListObject rootObject)
		{
			if (rootObject == null)
			{
				return;
			}

			// Preserved values of removed columns are dropped because the cache is rebuilt for the
			// current objects.
			if (m_PreservedCriteriaColumnContentsCache != null)
			{
				m_PreservedCriteriaColumnContentsCache.Clear();
			}

			StaticPosNoCache.Update(m_ListDefinitionForPosNoGeneration, rootObject, ConsiderMaximumPosNoOfEntriesNotIdentifiable);
		}

		public void SetAttributeName(string value)
		{
			try
			{
				// Old index and name are read before the change, since both are derived from
				// m_AttributeName.
				int oldPosNoAttributeColumn = PosNoAttributeColumn;
				string oldAttributeName = AttributeName;

				// Storing null for the default name keeps HasDefaultAttributeName true.
				if (String.Equals(DefaultAttributeName, value, StringComparison.Ordinal))
				{
					m_AttributeName = null;
				}
				else
				{
					m_AttributeName = value;
				}

				string newAttributeName = AttributeName;
				if (String.Equals(oldAttributeName, newAttributeName, StringComparison.Ordinal))
				{
					return;
				}

				// No column carries the old name, so only the stored name changes.
				if (oldPosNoAttributeColumn == -1)
				{
					return;
				}

				string attributeExpression = "user-attribute[" + newAttributeName + "]";

				if (m_ListDefinitionForPosNoGeneration != null && m_ListDefinitionForPosNoGeneration.View != null)
				{
					((FlexListColumnProperties)m_ListDefinitionForPosNoGeneration.View.Columns[oldPosNoAttributeColumn]).Heading = newAttributeName;

					// The content is rewritten in the main cell of the position row. Renaming to
					// "Item" gives heading "Item" and content "user-attribute[Item]".
					int positionRow = m_ListDefinitionForPosNoGeneration.View.GetPositionRowIndex();
					m_ListDefinitionForPosNoGeneration.View.GetMainCell(positionRow, oldPosNoAttributeColumn).Content = attributeExpression;
				}
			}
			catch (Exception exc)
			{}
		}

		public List<int> GetNonCriterionColumns(out FlexListView flexListView)
		{
			flexListView = null;

			try
			{
				if (m_ListDefinitionForPosNoGeneration == null || m_ListDefinitionForPosNoGeneration.View == null)
				{
					return new List<int>(0);
				}

				// Note: It is expected that this check always returns true.
				//       Non-groupable lists should never be selected as
				//       the list definition of a StaticPosNoProvider.
				if (m_ListDefinitionForPosNoGeneration.IsGroupable)
				{
					// Works on a copy and returns both its trimmed view and, in colIDs, the
					// original index of each column kept.
					FlexListDefinition copy = m_ListDefinitionForPosNoGeneration.CreateCopy();

					List<int> colIDs = new List<int>();
					for (int c = 0; c < copy.View.Columns.Count; c++)
					{
						colIDs.Add(c);
					}

					// remove position number column
					copy.View.Columns.RemoveAt(0);
					// Column 0 is taken to be the position-number column.
					colIDs.RemoveAt(0);

					// The index advances only when a column is kept, because removal shifts the
					// next column into place. Columns with no group function, "group" or "list"
					// stay; others such as "min" or "sum" go. The default layout yields 2, 3, 4,
					// 5, 6, 8 and 9.
					for (int c = 0; c < copy.View.Columns.Count; )
					{
						FlexListColumnProperties colProps = copy.View.Columns[c] as FlexListColumnProperties;
						if (colProps == null)
						{
							c++;
							continue;
						}

						if (String.IsNullOrEmpty(colProps.GroupFunction) || colProps.GroupFunction == "group" || colProps.GroupFunction == "list")
						{
							c++;
							continue;
						}

						copy.View.Columns.RemoveAt(c);
						colIDs.RemoveAt(c);
					}

					flexListView = copy.View;
					return colIDs;
				}
			}
			catch (Exception exc)
			{}
			// Non-groupable definitions and exceptions both give an empty list.
			return new List<int>(0);
		}

		public FlexListSortCriteriaList GetSortCriteria()
		{
			if (m_ListDefinitionForPosNoGeneration == null)
			{
				return null;
			}

			try
			{
				// Only the first sort level is returned; a missing level makes the call return
				// null.
				return m_ListDefinitionForPosNoGeneration.View.Sorting.Levels[0];
			}
			catch (Exception exc)
			{}
			return null;
		}

		public void SetSortCriteria(FlexListSortCriteriaList flexListSortCriteriaList)
		{
			if (flexListSortCriteriaList == null)
			{
				return;
			}

			if (m_ListDefinitionForPosNoGeneration == null)
			{
				return;
			}

			// All existing levels are replaced by a single level 0.
			m_ListDefinitionForPosNoGeneration.View.Sorting.Levels.Clear();
			m_ListDefinitionForPosNoGeneration.View.Sorting.Levels.Add(0, flexListSortCriteriaList);
		}

		public string[] DetermineSuggestedAttributeNames(IFlexListObject rootObject)
		{
			try
			{
				List<string> attributeNames = new List<string>();
				if (rootObject != null)
				{
					// Gathers display names of properties found on the objects this definition
					// selects under the root object.
					FlexListPropertyCollection flexListPropertyCollection = new FlexListPropertyCollection(new FlexListPropertiesCollector(this.m_ListDefinitionForPosNoGeneration.ObjectSelection, rootObject));

					// exclude standard properties currently used as criteria ("~DKI...<XYZ>" obviously)
					foreach (string displayName in flexListPropertyCollection.GetDisplayNames())
					{
						// Names starting with "~DKI" are left out.
						if (!displayName.StartsWith("~DKI"))
						{
							attributeNames.Add(displayName);
						}
					}
				}

				// Headings already used as criteria are removed, as is the current attribute name
				// below; Remove drops the first match only.
				foreach (int productCriterionColumn in this.ProductCriterionColumns)
				{
					string name = this.m_ListDefinitionForPosNoGeneration.View.GetColumnHeading(productCriterionColumn);
					if (attributeNames.Contains(name))
					{
						attributeNames.Remove(name);
					}
				}

				if (attributeNames.Contains(AttributeName))
				{
					attributeNames.Remove(AttributeName);
				}

				return attributeNames.ToArray();
			}
			catch (Exception exc)
			{
			}
			// Exceptions, for instance when there is no list definition, give null.
			return null;
		}

		/// <summary>
		/// Determines whether all parameters are set with their default values.
		/// </summary>
		/// <returns></returns>
		public bool HasDefaultSettings()
		{
			try
			{
				// A fresh provider with the same default name serves as the reference; passing
				// true keeps cache entries that just carry assigned numbers from counting as a
				// difference.
				StaticPosNoProvider defaultProvider = new StaticPosNoProvider(this.DefaultAttributeName);

				return defaultProvider.IsEqualTo(this, true);
			}
			catch (Exception exc)
			{}
			return false;
		}

		public ProductCriterion[] DeterminePossibleProductCriteria(IFlexListObject rootObject, IContentTranslator translator)
		{
			try
			{
				List<ProductCriterion> criteria = new List<ProductCriterion>();

				List<string> standardProperties = new List<string>() {
					"~DKIPartNumber",
					"~DKISupplier",
					"~DKIDescription",
					"~DKICustomPartNumber",
					"~DKIProductName",
					"~DKIType",
					"~DKIPackagingUnit",
					"~DKIArticleDesignation",
					"~DKIOther",
					"~DKIUnit",
					"~DKIxStroke",
					"~DKIIdentCode1",
					"~DKIIdentCode2"
				};

				// add all other properties to the proposal
				if (rootObject != null)
				{
					// Properties found on the selected objects are appended after the standard
					// ones, skipping those already listed.
					FlexListPropertyCollection propertyCollector = new FlexListPropertyCollection(new FlexListPropertiesCollector(this.m_ListDefinitionForPosNoGeneration.ObjectSelection, rootObject));

					foreach (FlexListProperty flexListProperty in propertyCollector.AsEnumerable())
					{
						// skip properties that are already listed
						if (!standardProperties.Contains(flexListProperty.DisplayName))
						{
							standardProperties.Add(flexListProperty.DisplayName);
						}
					}
				}

				// The position-number attribute itself is never offered as a criterion.
				if (standardProperties.Contains(AttributeName))
				{
					standardProperties.Remove(AttributeName);
				}

				// remove properties whose translated names are ambiguous
				if (translator != null)
				{
					// Both the earlier and the later index of a clash are marked. Translations
					// "Part no.", "Supplier", "Part no." mark indices 0 and 2, and both are
					// removed.
					HashSet<int> duplicates = new HashSet<int>();
					List<string> standardPropertiesTranslated = new List<string>(standardProperties.Count);
					for (int i = 0; i < standardProperties.Count; i++)
					{
						string translatedName = translator.Translate(standardProperties[i]);
						int duplicateIndex = standardPropertiesTranslated.IndexOf(translatedName);
						if (duplicateIndex >= 0)
						{
							// duplicate to identify afterwards!
							duplicates.Add(duplicateIndex);
							duplicates.Add(i);
						}
						standardPropertiesTranslated.Add(translatedName);
					}
					if (duplicates.Count > 0)
					{
						List<int> duplicatesArray = new List<int>(duplicates);
						duplicatesArray.Sort();
						// Removing from the highest index downward keeps the lower indices valid.
						for (int i = duplicatesArray.Count - 1; i >= 0; i--)
						{
							standardProperties.RemoveAt(duplicatesArray[i]);
						}
					}
				}

				foreach (string standardProperty in standardProperties)
				{
					criteria.Add(new ProductCriterion() { Attribute = standardProperty });
				}

				// Criteria currently configured are added back unless an equal one is already
				// present, so they stay selectable even if removed above.
				foreach (int productCriterionColumn in this.ProductCriterionColumns)
				{
					ProductCriterion productCriterion = this.GetProductCriterion(productCriterionColumn);
					if (!ContainsEntry(criteria, productCriterion))
					{
						criteria.Add(productCriterion);
					}
				}

				if (translator != null)
				{
					// perform a sort by display name
					criteria.Sort(delegate(ProductCriterion p1, ProductCriterion p2)
								  {
										string name1 = translator.Translate(p1.Attribute);
										string name2 = translator.Translate(p2.Attribute);
										if (name1 != null)
										{
											return name1.CompareTo(name2);
										}
										else if (name2 != null)
										{
											return -1;
										}
										else
										{
											return 0;
										}
								  }
					);
				}

				return criteria.ToArray();
			}
			catch (Exception exc)
			{}
			return null;
		}

		public IEnumerable<ProductCriterion> ProductCriteria
		{
			get
			{
				// Evaluated lazily, so each enumeration reflects the columns at that moment.
				foreach (int productCriterionColumn in this.ProductCriterionColumns)
				{
					yield return this.GetProductCriterion(productCriterionColumn);
				}
			}
		}

		public ProductCriterion GetProductCriterion(int column)
		{
			try
			{
				if (!IsProductCriterionColumn(column))
				{
					return null;
				}

				// The criterion is rebuilt from the column: heading, content, mandatory Tag and
				// width.
				return new ProductCriterion() { Attribute = m_ListDefinitionForPosNoGeneration.View.GetColumnHeading(column),
												DefaultValueFormula = m_ListDefinitionForPosNoGeneration.View.GetColumnContent(column),
												Required = this.IsRequiredProductCriterion(column),
												ColumnWidth = m_ListDefinitionForPosNoGeneration.View.Columns[column].Width
				};
			}
			catch (Exception exc)
			{}
			return null;
		}

		/// <summary>
		/// Inserts a criteria property column at the end of all existing criteria columns.
		/// Returns column's index if successful; otherwise -1.
		/// </summary>
		/// <param name="criterion"></param>
		/// <returns></returns>
		internal int InsertProductCriterionColumn(ProductCriterion criterion)
		{
			return InsertProductCriterionColumn(criterion.Attribute, criterion.DefaultValueFormula, criterion.Required, criterion.ColumnWidth);
		}

		public int InsertProductCriterionColumn(string heading, string content, bool mandatory, double columnWidth)
		{
			try
			{
				// The new column goes right after the last criterion column; in the default layout
				// that is index 7, shifting quantity, designation and location right. With no
				// criterion column the indexing throws and -1 is returned.
				int newColumn = ProductCriterionColumns[ProductCriterionColumns.Length - 1] + 1;
				InsertProductCriterionColumn(newColumn, heading, content, mandatory, columnWidth);
				return newColumn;
			}
			catch (Exception exc)
			{}
			return -1;
		}

		public void InsertProductCriterionColumn(int column, string heading, string content, bool mandatory, double columnWidth)
		{
			try
			{
				// Accepts any existing index, or Count to append at the end.
				if (m_ListDefinitionForPosNoGeneration.View.Columns.IsValidIndex(column) || (column == (m_ListDefinitionForPosNoGeneration.View.Columns.Count)))
				{
					FlexListColumnProperties criterionColumn = (FlexListColumnProperties)m_ListDefinitionForPosNoGeneration.View.Columns.Insert(column);
					criterionColumn.Heading = heading;
					criterionColumn.GroupFunction = "group";
					criterionColumn.Tag = mandatory;
					criterionColumn.Width = columnWidth;
					m_ListDefinitionForPosNoGeneration.View.SetColumnContent(column, content);

					// If a column with the same heading and content was removed earlier, its saved
					// values are handed to the cache.
					List<string> preservedCriteriaValuesCache = null;
					string key = GetIdentifier(column);
					if (m_PreservedCriteriaColumnContentsCache != null && m_PreservedCriteriaColumnContentsCache.ContainsKey(key))
					{
						preservedCriteriaValuesCache = m_PreservedCriteriaColumnContentsCache[key];
					}

					StaticPosNoCache.InsertColumnAt(column, preservedCriteriaValuesCache);

					// ensure that values of following columns are still valid
					StaticPosNoCache.PosNoCriteria = PosNoAttributeColumn;
					// Inserting shifts every later column, so all four index sets are recomputed
					// and pushed into the cache.
					StaticPosNoCache.UserDefined = GenerationExclusionIndicatorColumn;
					StaticPosNoCache.MandatoryCriteria = MandatoryProductCriterionColumns;
					StaticPosNoCache.OptionalCriteria = OptionalProductCriterionColumns;
				}
			}
			catch (Exception exc)
			{}
		}

		public bool RemoveProductCriterionColumn(int column)
		{
			try
			{
				if (!IsProductCriterionColumn(column))
				{
					return false;
				}

				// The last remaining criterion column can't be removed.
				if (ProductCriterionColumns.Length == 1)
				{
					return false;
				}

				// The key is taken before removal, while the column still exists.
				string key = GetIdentifier(column);

				m_ListDefinitionForPosNoGeneration.View.Columns.RemoveAt(column);
				// The cache fills this list with the values of the removed column.
				List<string> preservedCriteriaValuesCache = new List<string>();
				this.StaticPosNoCache.RemoveColumnAt(column, preservedCriteriaValuesCache);
				// only one criterion column is left, so it has to be mandatory
				if (ProductCriterionColumns.Length == 1)
				{
					SetProductCriterionColumnMandatoryOption(ProductCriterionColumns[0], true);
				}
				
				// ensure that values of following columns are still valid
				StaticPosNoCache.PosNoCriteria = PosNoAttributeColumn;
				StaticPosNoCache.UserDefined = GenerationExclusionIndicatorColumn;
				StaticPosNoCache.MandatoryCriteria = MandatoryProductCriterionColumns;
				StaticPosNoCache.OptionalCriteria = OptionalProductCriterionColumns;

				// A later removal with the same key overwrites the stored values.
				if (!String.IsNullOrEmpty(key))
				{
					if (m_PreservedCriteriaColumnContentsCache == null)
					{
						m_PreservedCriteriaColumnContentsCache = new Dictionary<string, List<string>>();
					}
					m_PreservedCriteriaColumnContentsCache[key] = preservedCriteriaValuesCache;
				}
				return true;
			}
			catch (Exception exc)
			{
				return false;
			}
		}

		public void ChangeProductCriterionColumn(int column, ProductCriterion criterion)
		{
			// Only the criterion's attribute, formula, required flag and width are passed on.
			ChangeProductCriterionColumn(column, criterion.Attribute, criterion.DefaultValueFormula, criterion.Required, criterion.ColumnWidth);
		}

		public void ChangeProductCriterionColumn(int column, string heading, string content, bool mandatory, double columnWidth)
		{
			if (String.IsNullOrEmpty(heading))
			{
				return;
			}

			if (String.IsNullOrEmpty(content))
			{
				return;
			}

			// A change is a remove followed by an insert at the same index; old values return only
			// if heading and content are unchanged.
			if (RemoveProductCriterionColumn(column))
			{
				InsertProductCriterionColumn(column, heading, content, mandatory, columnWidth);
				return;
			}
			else
			{
				// the only product criterion column cannot be removed, so it is changed in place
				if (IsProductCriterionColumn(column) && ProductCriterionColumns.Length == 1)
				{
					// The sole criterion column is edited in place; its mandatory Tag and group
					// function are kept.
					FlexListColumnProperties criterionColumn = (FlexListColumnProperties)m_ListDefinitionForPosNoGeneration.View.Columns[column];
					criterionColumn.Heading = heading;
					criterionColumn.Width = columnWidth;
					m_ListDefinitionForPosNoGeneration.View.SetColumnContent(column, content);
				}
			}
		}

		public void ExchangeProductCriterionColumns(int columnIndexA, int columnIndexB)
		{
			try
			{
				if (!IsProductCriterionColumn(columnIndexA))
				{
					return;
				}
				if (!IsProductCriterionColumn(columnIndexB))
				{
					return;
				}

				// View and cache are swapped together to stay aligned. The position-number and
				// marker indices don't move, since both swapped columns must be criteria.
				m_ListDefinitionForPosNoGeneration.View.ExchangeColumns(columnIndexA, columnIndexB);

				StaticPosNoCache.ExchangeCriteria(columnIndexA, columnIndexB);
				// update the indices of mandatory and optional columns
				StaticPosNoCache.MandatoryCriteria = MandatoryProductCriterionColumns;
				StaticPosNoCache.OptionalCriteria = OptionalProductCriterionColumns;
			}
			catch (Exception exc)
			{}
		}

		public bool SetProductCriterionColumnMandatoryOption(int column, bool mandatory)
		{
			try
			{
				// IsProductCriterionColumn is called for verifying column validity
				if (!IsProductCriterionColumn(column))
				{
					return false;
				}
				// At least one mandatory criterion must remain. With a single mandatory column,
				// any request to make a column optional is refused, even for a column that is
				// already optional.
				if (this.MandatoryProductCriterionColumns.Length == 1 && !mandatory)
				{
					return false; // mandatory is being changed to optional but it is the only mandatory column
				}

				m_ListDefinitionForPosNoGeneration.View.Columns[column].Tag = mandatory;

				// evaluate indices of optional and mandatory columns
				StaticPosNoCache.MandatoryCriteria = MandatoryProductCriterionColumns;
				StaticPosNoCache.OptionalCriteria = OptionalProductCriterionColumns;
				return true;
			}
			catch (Exception exc)
			{}
			return false;
		}

		public bool IsRequiredProductCriterion(int column)
		{
			try
			{
				// IsProductCriterionColumn is called for verifying column validity
				if (!IsProductCriterionColumn(column))
				{
					return false;
				}

				// A null Tag counts as optional; a Tag that isn't a bool makes the cast throw,
				// which also yields false.
				if (m_ListDefinitionForPosNoGeneration.View.Columns[column].Tag != null)
				{
					return (bool)m_ListDefinitionForPosNoGeneration.View.Columns[column].Tag;
				}
			}
			catch (Exception exc)
			{}
			return false;
		}

		private int EvaluateMaximumPosNo()
		{
			int maximumPosNo = 0;

			// Reads the text of the position-number column of each entry and converts it with the
			// numberer; with no numbers the result is 0, so numbering starts at index 1.
			foreach (StaticPosNoCacheEntry entry in this.StaticPosNoCache)
			{
				string posNo = entry.GetCellText(this.PosNoAttributeColumn);
				if (!String.IsNullOrEmpty(posNo))
				{
					int value = PosNoFactory.GetInteger(posNo);
					if (value > maximumPosNo)
					{
						maximumPosNo = value;
					}
					continue;
				}
			}

			return maximumPosNo;
		}

		private string GetNextPosNo(ref int currentIndex)
		{
			// Increments first, then formats: an index of 7 becomes 8 and the numeral for 8 is
			// returned.
			currentIndex = currentIndex + 1;
			return PosNoFactory.GetNumeral(currentIndex);
		}

		/// <summary>
		/// Determines whether the column holds a product criterion.
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		private bool IsProductCriterionColumn(int column)
		{
			// Invalid indices are rejected before the column is cast and read.
			if (!m_ListDefinitionForPosNoGeneration.View.Columns.IsValidIndex(column))
			{
				return false;
			}

			// The position-number column never counts as a criterion, whatever its group function.
			if (column == this.PosNoAttributeColumn)
			{
				return false;
			}

			string aggregation = ((FlexListColumnProperties)this.m_ListDefinitionForPosNoGeneration.View.Columns[column]).GroupFunction;
			return String.Equals("group", aggregation, StringComparison.Ordinal);
		}

		/// <summary>
		/// This string provides a simple identifier for a column based on the column heading and content. For
		/// this reason it could be that columns with identical entries return the same identifier.
		/// </summary>
		/// <param name="column"></param>
		/// <returns></returns>
		private string GetIdentifier(int column)
		{
			// Heading and content are simply joined, so two columns with equal heading and content
			// share one key.
			return m_ListDefinitionForPosNoGeneration.View.GetColumnHeading(column) + m_ListDefinitionForPosNoGeneration.View.GetColumnContent(column);
		}

		private bool ContainsEntry(List<ProductCriterion> list, ProductCriterion criterion)
		{
			if (list != null && list.Count > 0)
			{
				foreach (ProductCriterion item in list)
				{
					// IsEqualTo is called with true, so equality follows that method's rule rather
					// than reference identity.
					if (item.IsEqualTo(criterion, true))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Evaluates all preset position number entries of the cache that are kept.
		/// </summary>
		/// <returns></returns>
		private List<string> EvaluateAllPresetPosNos(RenumberSettings settings)
		{
			// An empty list is returned when settings is null.
			List<string> posNos = new List<string>(0);

			if (settings == null)
			{
				return posNos;
			}

			foreach (StaticPosNoCacheEntry item in this.StaticPosNoCache)
			{
				// User-defined numbers are reserved only when user-defined entries are kept.
				if (item.UserDefined && !settings.ResetUserDefined && !String.IsNullOrEmpty(item.PosNo))
				{
					posNos.Add(item.PosNo);
				}

				// With ExcludeNumbersOfIdentifiable set, every non-empty number is reserved, so a
				// user-defined number may appear twice in the list.
				if (settings.ExcludeNumbersOfIdentifiable && !String.IsNullOrEmpty(item.PosNo) && !String.IsNullOrEmpty(item.PosNo))
				{
					posNos.Add(item.PosNo);
				}
			}

			return posNos;
		}
	}
}
