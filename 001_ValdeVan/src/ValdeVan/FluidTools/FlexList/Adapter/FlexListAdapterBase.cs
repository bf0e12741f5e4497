/*
 * Provides the shared base for adapters that present model objects (projects, circuits,
 * components, connectors, lines, cables and more) to FlexList through named properties. Two nested
 * registries hold static definitions. Properties holds the standard property descriptors.
 * DefaultObjectClasses holds object classes whose delegates build dummy adapters; All enumerates
 * them by reflection, and GetDummyObjectFor uses them. Static helpers build property paths
 * (CreateDynamicProperty appends a bracketed attribute key, GetAttributeName extracts it again)
 * and classify attribute names, parts-provider components and hidden drawing layers. The instance
 * helpers FindRealTargetConnector and GetPotentialComponents share an EvaluationCache that
 * Initialize creates or clears, and they search ParentProject or, failing that, ParentCircuit.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ValdeVan.FluidTools.FlexList.Base;
using GalriVia;

namespace ValdeVan.FluidTools.FlexList.Adapter
{
    /// <summary>
    /// Abstract base implementation of IFlexListObject interface.
    /// </summary>
    public abstract class FlexListAdapterBase : IFlexListObject
    {
        #region Get standard property names

        /// <summary>
        /// Implemented per adapter. GetDummyObjectFor reads its Name whenever a non-empty class is
        /// requested, and ToString reads it whenever WrappedObject is set, so it must not be null
        /// in those cases.
        /// </summary>
        public abstract FlexListObjectClass ObjectClass { get; }
        /// <summary>
        /// The model object behind the adapter; ToString tests it for null before using it and
        /// falls back to the default object text.
        /// </summary>
        public abstract object WrappedObject { get; }

        #endregion

        /// <summary>
        /// Implemented per adapter. A path may end in a bracketed attribute key of the form
        /// CreateDynamicProperty produces, which GetAttributeName recovers.
        /// </summary>
        public abstract IPropertyValue GetPropertyValue(string propertyPath, string dkiLanguage);

        /// <summary>
        /// Implemented per adapter; the shared descriptors in Properties and the ObjectGroup bases
        /// used with CreateDynamicProperty are the pieces available for building this list.
        /// </summary>
        public abstract IEnumerable<FlexListProperty> GetSupportedProperties();

        #region Standard FlexList properties.

        /// <summary>
        /// Names follow a path style: a dot joins an Object property to a child value
        /// ("source-component.designation"), and ".short" or ".adjusted" mark variants of a
        /// designation. Each field is a single shared instance, so a variant must be made on a copy
        /// (as CreateDynamicProperty does), not by editing the field.
        /// </summary>
        public abstract class Properties
        {
            /// <summary>
            /// The long, short and adjusted designations share the "designation" stem; the source,
            /// target, external and internal component groups below repeat the same three variants
            /// under their own stems.
            /// </summary>
            public static readonly FlexListProperty Designation =
                new FlexListProperty()
                {
                    Name = "designation",
                    DisplayName = "~ObjectID (~LabelLong)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty ShortDesignation =
                new FlexListProperty()
                {
                    Name = "designation.short",
                    DisplayName = "~ObjectID (~LabelShort)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty AdjustedDesignation =
                new FlexListProperty()
                {
                    Name = "designation.adjusted",
                    DisplayName = "~ObjectID (~LabelAdjusted)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty ConnectorDesignation =
                new FlexListProperty()
                {
                    Name = "connector-designation",
                    DisplayName = "~ConnectorIdentification",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty Description =
                new FlexListProperty()
                {
                    Name = "description",
                    DisplayName = "~LabelDescription",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty FullDescription =
                new FlexListProperty()
                {
                    Name = "full-description",
                    DisplayName = "~LabelFullDescription",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty Number =
                new FlexListProperty()
                {
                    Name = "number",
                    DisplayName = "~PageNumber",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            /// <summary>
            /// An ObjectGroup property with ObjectClass "attributes", the kind of base
            /// CreateDynamicProperty expects: with "Voltage" it becomes "dki-attribute[Voltage]".
            /// SimplePropertyDataType is still set to String.
            /// </summary>
            public static readonly FlexListProperty DkiAttribute =
                new FlexListProperty()
                {
                    Name = "dki-attribute",
                    DisplayName = "~LabelCatalogueProperties",
                    PropertyDataType = FlexListProperty.PropertyType.ObjectGroup,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                    ObjectClass = "attributes"
                };

            /// <summary>
            /// Identical in shape to DkiAttribute; only Name and DisplayName differ, so the text
            /// before the bracket in a dynamic path shows which of the two bases it came from.
            /// </summary>
            public static readonly FlexListProperty UserAttribute =
                new FlexListProperty()
                {
                    Name = "user-attribute",
                    DisplayName = "~LabelUserDefinedProperties",
                    PropertyDataType = FlexListProperty.PropertyType.ObjectGroup,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                    ObjectClass = "attributes"
                };

            public static readonly FlexListProperty Link =
                new FlexListProperty()
                {
                    Name = "link",
                    DisplayName = "~DataTypeFileLink",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty FileName =
                new FlexListProperty()
                {
                    Name = "file-name",
                    DisplayName = "~LabelFileName",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty Location =
                new FlexListProperty()
                {
                    Name = "location",
                    DisplayName = "~TitleLocation",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty LineType =
                new FlexListProperty()
                {
                    Name = "line-type",
                    DisplayName = "~LabelConnectionLineType",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty ConnectorType =
                new FlexListProperty()
                {
                    Name = "connector-type",
                    DisplayName = "~LabelConnectorType",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            /// <summary>
            /// Declared as PropertyType.Object, whereas the three dotted
            /// "source-component.designation" entries after it are Simple strings under the same
            /// stem.
            /// </summary>
            public static readonly FlexListProperty SourceComponent =
                new FlexListProperty()
                {
                    Name = "source-component",
                    DisplayName = "~SourceComponent",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty SourceComponentDesignation =
                new FlexListProperty()
                {
                    Name = "source-component.designation",
                    DisplayName = "~SourceComponent (~LabelLong)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty ShortSourceComponentDesignation =
                new FlexListProperty()
                {
                    Name = "source-component.designation.short",
                    DisplayName = "~SourceComponent (~LabelShort)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty AdjustedSourceComponentDesignation =
                new FlexListProperty()
                {
                    Name = "source-component.designation.adjusted",
                    DisplayName = "~SourceComponent (~LabelAdjusted)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty SourceConnector =
                new FlexListProperty()
                {
                    Name = "source-connector",
                    DisplayName = "~SourceConnector",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            /// <summary>
            /// The field name and Name differ: the field TargetIdFrom carries the name "source-id",
            /// and TargetIdTo below carries "target-id". String lookups must use the Name values.
            /// </summary>
            public static readonly FlexListProperty TargetIdFrom =
                new FlexListProperty()
                {
                    Name = "source-id",
                    DisplayName = "~TargetIDFrom",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty TargetComponent =
                new FlexListProperty()
                {
                    Name = "target-component",
                    DisplayName = "~TargetComponent",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty TargetComponentDesignation =
                new FlexListProperty()
                {
                    Name = "target-component.designation",
                    DisplayName = "~TargetComponent (~LabelLong)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty ShortTargetComponentDesignation =
                new FlexListProperty()
                {
                    Name = "target-component.designation.short",
                    DisplayName = "~TargetComponent (~LabelShort)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty AdjustedTargetComponentDesignation =
                new FlexListProperty()
                {
                    Name = "target-component.designation.adjusted",
                    DisplayName = "~TargetComponent (~LabelAdjusted)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty TargetConnector =
                new FlexListProperty()
                {
                    Name = "target-connector",
                    DisplayName = "~LabelTargetConnector",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            public static readonly FlexListProperty TargetIdTo =
                new FlexListProperty()
                {
                    Name = "target-id",
                    DisplayName = "~TargetIDTo",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String
                };

            /// <summary>
            /// Shares the Name "page" with DefaultObjectClasses.Page; here it is an Object
            /// property, there it is an object class.
            /// </summary>
            public static readonly FlexListProperty Page =
                new FlexListProperty()
                {
                    Name = "page",
                    DisplayName = "~TitlePage",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            /// <summary>
            /// Int-typed, like Level, WireCount, UsedWireCount and DrawingLayer. The six Bool
            /// entries are the three display-in-*-list flags, link-plug, wire-link and
            /// virtual-page; every other entry is String.
            /// </summary>
            public static readonly FlexListProperty Position =
                new FlexListProperty()
                {
                    Name = "position",
                    DisplayName = "~LabelPosition",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Int,
                };

            public static readonly FlexListProperty Level =
                new FlexListProperty()
                {
                    Name = "level",
                    DisplayName = "~LabelLevel",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Int,
                };

            public static readonly FlexListProperty TerminalStrip =
                new FlexListProperty()
                {
                    Name = "terminal-strip",
                    DisplayName = "~TitleTerminalStrip",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            /// <summary>
            /// The external and internal groups follow the source/target pattern: an Object entry
            /// for the component, three designation strings (long, short, adjusted) and an Object
            /// entry for the connector.
            /// </summary>
            public static readonly FlexListProperty ExternalComponent =
                new FlexListProperty()
                {
                    Name = "external-component",
                    DisplayName = "~ColumnHeaderExternalTarget : ~TitleComponent",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty ExternalComponentDesignation =
                new FlexListProperty()
                {
                    Name = "external-component.designation",
                    DisplayName = "~ColumnHeaderExternalTarget : ~TitleComponent (~LabelLong)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty ShortExternalComponentDesignation =
                new FlexListProperty()
                {
                    Name = "external-component.designation.short",
                    DisplayName = "~ColumnHeaderExternalTarget : ~TitleComponent (~LabelShort)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty AdjustedExternalComponentDesignation =
                new FlexListProperty()
                {
                    Name = "external-component.designation.adjusted",
                    DisplayName = "~ColumnHeaderExternalTarget : ~TitleComponent (~LabelAdjusted)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty ExternalConnector =
                new FlexListProperty()
                {
                    Name = "external-connector",
                    DisplayName = "~ColumnHeaderExternalTarget : ~TitleConnector",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty InternalComponent =
                new FlexListProperty()
                {
                    Name = "internal-component",
                    DisplayName = "~ColumnHeaderInternalTarget : ~TitleComponent",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty InternalComponentDesignation =
                new FlexListProperty()
                {
                    Name = "internal-component.designation",
                    DisplayName = "~ColumnHeaderInternalTarget : ~TitleComponent (~LabelLong)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty ShortInternalComponentDesignation =
                new FlexListProperty()
                {
                    Name = "internal-component.designation.short",
                    DisplayName = "~ColumnHeaderInternalTarget : ~TitleComponent (~LabelShort)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty AdjustedInternalComponentDesignation =
                new FlexListProperty()
                {
                    Name = "internal-component.designation.adjusted",
                    DisplayName = "~ColumnHeaderInternalTarget : ~TitleComponent (~LabelAdjusted)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty InternalConnector =
                new FlexListProperty()
                {
                    Name = "internal-connector",
                    DisplayName = "~ColumnHeaderInternalTarget : ~TitleConnector",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty WireCount =
                new FlexListProperty()
                {
                    Name = "wire-count",
                    DisplayName = "~LabelNumberOfWires",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Int,
                };

            // Electrical specific

            public static readonly FlexListProperty UsedWireCount =
                new FlexListProperty()
                {
                    Name = "used-wire-count",
                    DisplayName = "~NumberOfUsedWires",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Int,
                };

            public static readonly FlexListProperty DisplayInTubeList =
                new FlexListProperty()
                {
                    Name = "display-in-tube-list",
                    DisplayName = "~OptionDoDisplayInTubeLists",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Bool,
                };

            public static readonly FlexListProperty DisplayInWireList =
                new FlexListProperty()
                {
                    Name = "display-in-wire-list",
                    DisplayName = "~OptionDoDisplayInWiringLists",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Bool,
                };

            public static readonly FlexListProperty DisplayInPartsList =
                new FlexListProperty()
                {
                    Name = "display-in-parts-list",
                    DisplayName = "~OptionDoDisplayInPartsLists",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Bool,
                };

            public static readonly FlexListProperty LinkPlug =
                new FlexListProperty()
                {
                    Name = "link-plug",
                    DisplayName = "~ElectricalLinkPlug",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Bool,
                };

            public static readonly FlexListProperty WireLink =
                new FlexListProperty()
                {
                    Name = "wire-link",
                    DisplayName = "~ElectricalWireLink",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Bool,
                };

            public static readonly FlexListProperty IsVirtualPage =
                new FlexListProperty()
                {
                    Name = "virtual-page",
                    DisplayName = "~OptionIsVirtualPage",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Bool,
                };

            /// <summary>
            /// The field name and Name differ here too: the field is CableMapPageNumber, the Name
            /// is "cable-map", and the value type is String.
            /// </summary>
            public static readonly FlexListProperty CableMapPageNumber =
                new FlexListProperty()
                {
                    Name = "cable-map",
                    DisplayName = "~ElectricCableMap",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            /// <summary>
            /// Shares the Name "cable" with DefaultObjectClasses.Cable, just as TerminalStrip
            /// shares "terminal-strip" with its object class.
            /// </summary>
            public static readonly FlexListProperty Cable =
                new FlexListProperty()
                {
                    Name = "cable",
                    DisplayName = "~TitleElectricCable",
                    PropertyDataType = FlexListProperty.PropertyType.Object,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty Wiring =
                new FlexListProperty()
                {
                    Name = "wiring",
                    DisplayName = "~TitleWiring",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty ConnectionLabels =
                new FlexListProperty()
                {
                    Name = "connection-labels",
                    DisplayName = "~ConnectionLabels",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty DrawingLayer =
                new FlexListProperty()
                {
                    Name = "drawing-layer",
                    DisplayName = "~LabelLayer",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.Int,
                };

            public static readonly FlexListProperty Installation =
                new FlexListProperty()
                {
                    Name = "installation",
                    DisplayName = "~TitleInstallation",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty Circuit =
                new FlexListProperty()
                {
                    Name = "circuit",
                    DisplayName = "~TitleCircuit",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty SymbolName =
                new FlexListProperty()
                {
                    Name = "symbol-name",
                    DisplayName = "~LabelSymbolName",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            /// <summary>
            /// The field is TextObject, but the Name looked up is just "text".
            /// </summary>
            public static readonly FlexListProperty TextObject =
                new FlexListProperty()
                {
                    Name = "text",
                    DisplayName = "~LabelText",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty ReferenceLabel =
                new FlexListProperty()
                {
                    Name = "reference-label",
                    DisplayName = "~LabelReferenceLabel",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty TargetLocation =
                new FlexListProperty()
                {
                    Name = "target-location",
                    DisplayName = "~LabelTarget",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty ParentDescription =
                new FlexListProperty()
                {
                    Name = "parent-description",
                    DisplayName = "~ParentDescription",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            /// <summary>
            /// ref-installation, ref-location and ref-circuit are String entries with their own
            /// names, separate from installation, location and circuit above.
            /// </summary>
            public static readonly FlexListProperty RefInstallation =
                new FlexListProperty()
                {
                    Name = "ref-installation",
                    DisplayName = "~TitleInstallation (~ObjectID)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty RefLocation =
                new FlexListProperty()
                {
                    Name = "ref-location",
                    DisplayName = "~TitleLocation (~ObjectID)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };

            public static readonly FlexListProperty RefCircuit =
                new FlexListProperty()
                {
                    Name = "ref-circuit",
                    DisplayName = "~TitleCircuit (~ObjectID)",
                    PropertyDataType = FlexListProperty.PropertyType.Simple,
                    SimplePropertyDataType = FlexListProperty.SimplePropertiesType.String,
                };
        }

        #endregion

        #region Standard FlexList object classes

        /// <summary>
        /// Each entry's CreateDummyObject builds a fresh adapter from null arguments, giving
        /// GetDummyObjectFor an instance of the class without a wrapped model object. Every Name
        /// here is distinct, so the first name match found in All is the only one.
        /// </summary>
        public abstract class DefaultObjectClasses
        {
            /// <summary>
            /// The delegate creates a new adapter on each call; nothing is cached in this registry.
            /// </summary>
            public static readonly FlexListObjectClass Project =
                new FlexListObjectClass()
                {
                    Name = "project",
                    DisplayName = "~TitleProject",
                    CreateDummyObject = delegate() { return new FTProjectToFlexListAdapter(null, null); }
                };

            /// <summary>
            /// The "page" class is served by FTCircuitToFlexListAdapter, so a request for "page"
            /// yields a circuit adapter.
            /// </summary>
            public static readonly FlexListObjectClass Page =
                new FlexListObjectClass()
                {
                    Name = "page",
                    DisplayName = "~TitlePage",
                    CreateDummyObject = delegate() { return new FTCircuitToFlexListAdapter(null, null, null); }
                };

            public static readonly FlexListObjectClass Component =
                new FlexListObjectClass()
                {
                    Name = "component",
                    DisplayName = "~TitleComponent",
                    CreateDummyObject = delegate() { return new FTComponentToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass MainComponent =
                new FlexListObjectClass()
                {
                    Name = "main-component",
                    DisplayName = "~TitleMainComponent",
                    CreateDummyObject = delegate() { return new MainComponentToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass SecondarySymbol =
                new FlexListObjectClass()
                {
                    Name = "secondary-symbol",
                    DisplayName = "~SecondarySymbol",
                    CreateDummyObject = delegate() { return new WireFunctionComponentToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass SubComponent =
                new FlexListObjectClass()
                {
                    Name = "sub-component",
                    DisplayName = "~SubSymbol",
                    CreateDummyObject = delegate() { return new SubComponentToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass Connector =
                new FlexListObjectClass()
                {
                    Name = "connector",
                    DisplayName = "~TitleConnector",
                    CreateDummyObject = delegate() { return new FTConnectorToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass ConductionLine =
                new FlexListObjectClass()
                {
                    Name = "conduction-line",
                    DisplayName = "~TitleConductionLine",
                    CreateDummyObject = delegate() { return new FTLineToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass PneumaticLine =
                new FlexListObjectClass()
                {
                    Name = "pneumatic-line",
                    DisplayName = "~PneumaticConnectionLine",
                    CreateDummyObject = delegate() { return new PneumaticLineToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass HydraulicLine =
                new FlexListObjectClass()
                {
                    Name = "hydraulic-line",
                    DisplayName = "~HydraulicConnectionLine",
                    CreateDummyObject = delegate() { return new HydraulicLineToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass ElectricalLine =
                new FlexListObjectClass()
                {
                    Name = "electrical-line",
                    DisplayName = "~ElectricConnectionLine",
                    CreateDummyObject = delegate() { return new ElectricalLineToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass SignalPath =
                new FlexListObjectClass()
                {
                    Name = "signal-path",
                    DisplayName = "~TitleSignalPath",
                    CreateDummyObject = delegate() { return new SignalPathToFlexListAdapter(null, null, null); }
                };

            public static readonly FlexListObjectClass TerminalStrip =
                new FlexListObjectClass()
                {
                    Name = "terminal-strip",
                    DisplayName = "~TitleTerminalStrip",
                    CreateDummyObject = delegate() { return new TerminalStripToFlexListAdapter(null, null, null, null); }
                };

            /// <summary>
            /// The terminal adapter takes six constructor arguments; for the fourth and fifth the
            /// dummy passes string.Empty and 0 rather than null.
            /// </summary>
            public static readonly FlexListObjectClass Terminal =
                new FlexListObjectClass()
                {
                    Name = "terminal",
                    DisplayName = "~TitleElectricTerminal",
                    CreateDummyObject = delegate () { return new TerminalToFlexListAdapter(null, null, null, string.Empty, 0, null); }
                };

            public static readonly FlexListObjectClass Cable =
                new FlexListObjectClass()
                {
                    Name = "cable",
                    DisplayName = "~TitleElectricCable",
                    CreateDummyObject = delegate() { return new CableToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass CableWire =
                new FlexListObjectClass()
                {
                    Name = "cable-wire",
                    DisplayName = "~CableWire",
                    CreateDummyObject = delegate() { return new CableWireToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass SinglePoleCableWire =
                new FlexListObjectClass()
                {
                    Name = "single-pole-cable-wire",
                    DisplayName = "~ElectricSinglePole",
                    CreateDummyObject = delegate() { return new SinglePoleCableWireToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass Interruption =
                new FlexListObjectClass()
                {
                    Name = "interruption",
                    DisplayName = "~TitleElectricalPotential",
                    CreateDummyObject = delegate() { return new InterruptionToFlexListAdapter(null, null, null, null); }
                };

            public static readonly FlexListObjectClass CrossReference =
                new FlexListObjectClass()
                {
                    Name = "cross-reference",
                    DisplayName = "~TitleCrossReference",
                    CreateDummyObject = delegate() { return new CrossReferenceToFlexListAdapter(null, null, null, null); }
                };

            /// <summary>
            /// The Name is plural ("cable-connected-components") while the field name is singular,
            /// and this adapter's constructor takes a single argument.
            /// </summary>
            public static readonly FlexListObjectClass CableConnectedComponent =
                new FlexListObjectClass()
                {
                    Name = "cable-connected-components",
                    DisplayName = "~TitleCableConnectedComponents",
                    CreateDummyObject = delegate() { return new CableConnectedComponentsToFlexListAdapter(null); }
                };

            /// <summary>
            /// Collector reads the fields only when it is enumerated, not when All is created, so
            /// all class fields are set by the time it returns them. The declared type of All is
            /// also the test Collector uses to skip this field.
            /// </summary>
            public static readonly IEnumerable<FlexListObjectClass> All = new Collector();

            /// <summary>
            /// Each enumeration scans the public fields of DefaultObjectClasses by reflection, so a
            /// newly added public static FlexListObjectClass field is picked up without being
            /// registered. A public field of any other type than FlexListObjectClass or
            /// IEnumerable&lt;FlexListObjectClass&gt; would fail the cast below with an
            /// InvalidCastException.
            /// </summary>
            private class Collector : IEnumerable<FlexListObjectClass>
            {
                IEnumerator<FlexListObjectClass> IEnumerable<FlexListObjectClass>.GetEnumerator()
                {
                    Type type = typeof(DefaultObjectClasses);

                    // GetFields() with no arguments returns only public fields. Every field
                    // declared here is static, so GetValue(null) reads each one without needing an
                    // instance.
                    foreach (FieldInfo info in type.GetFields())
                    {
                        // Skips All itself; yielding it would try to cast the collector to
                        // FlexListObjectClass and throw.
                        if (info.FieldType != typeof(IEnumerable<FlexListObjectClass>))
                        {
                            // A field whose value is null is yielded as null; GetDummyObjectFor
                            // checks each entry for null before using it.
                            yield return (FlexListObjectClass)info.GetValue(null);
                        }
                    }
                }

                /// <summary>
                /// The non-generic enumerator delegates to the generic one, so both views yield the
                /// same sequence.
                /// </summary>
                System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
                {
                    return ((IEnumerable<FlexListObjectClass>)this).GetEnumerator();
                }
            }
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Takes the property name and extracts the user or catalogue property key from it if any. The 
        /// property name is expected to be a hierarchy path, where the last item is the property name,
        /// i.e. Parents/node/property/[userpropertykey]
        /// </summary>
        public static string GetAttributeName(
            string propertyPath)
        {
            // default or empty string.
            string nodeHint = "";

            // Example: in "user-attribute[Colour]", '[' is at index 14 and ']' at 21, so
            // Substring(15, 6) returns "Colour", reversing CreateDynamicProperty. Because the
            // first '[' pairs with the last ']', "user-attribute[A[1]]" gives "A[1]". If ']' comes
            // before '[', the length is negative, Substring throws, and the catch leaves nodeHint
            // as the empty string.
            try 
            {
                // if there is no indicator then return an empty property.
                if (String.IsNullOrEmpty(propertyPath))
                {
                    // Null and empty input both give the empty string, never null.
                    return "";    
                }

                // look for opening grouping character.
                int startIndex = propertyPath.IndexOf('[');

                // look for closing grouping character: the last one, as the name itself may hold one.
                int stopIndex = propertyPath.LastIndexOf(']');

                // must be both characters.
                if ((startIndex == -1) || (stopIndex == -1))
                {
                    // A path with only one of the two brackets, such as "user-attribute[Colour",
                    // also gives the empty string.
                    return "";
                }

                // extract text.
                nodeHint = propertyPath.Substring(startIndex + 1, stopIndex - startIndex - 1);
            }
            catch (Exception)
            {

            }

            // return value.
            return nodeHint;
        }

        /// <summary>
        /// Creates a special dynamic property on the fly.         
        /// </summary>
        /// <param name="baseProperty">Base property to create a copy as the root. This property must be ObjectGroup!</param>
        /// <param name="attributeName">Name of the property to create.</param>
        public static FlexListProperty CreateDynamicProperty(FlexListProperty baseProperty, string attributeName)
        {            
            // Name and DisplayName are set on the object CreateCopy returns, so the shared
            // definitions in Properties keep their own names. Example: DkiAttribute with "Voltage"
            // gives Name "dki-attribute[Voltage]" and DisplayName "Voltage". attributeName is
            // inserted as it is, so a null value concatenates as empty, giving "dki-attribute[]".
            try
            {
                // Get a copy from the root node.
                FlexListProperty requestedProperty = baseProperty.CreateCopy();

                // Add a an extra bracket to indicate that this is a outsources property
                requestedProperty.Name = requestedProperty.Name + "[" + attributeName + "]";
                
                // Set the shown display name
                requestedProperty.DisplayName = attributeName;

                return requestedProperty;
            }
            catch (Exception)
            {

            }

            // Reached only when something inside the try throws, for example on a null
            // baseProperty; callers then get null rather than an exception.
            return null;
        }
                
        /// <summary>
        /// Removes optional leading dot character.
        /// </summary>
        public static string NormalizePropertyName(
            string propertyName)
        {
            // Trims whitespace on both sides, then removes a single leading dot: " .designation "
            // becomes "designation", while "..x" becomes ".x".
            try 
            {
                // Null or empty input skips this block and is returned unchanged by the final
                // return.
                if (!String.IsNullOrEmpty(propertyName))
                {
                    // get the property name with out leading dot.
                    string trimmedPropertyName = propertyName.Trim();

                    // Input made only of whitespace trims to empty; this length check avoids
                    // indexing into it, and the empty string is returned.
                    if (trimmedPropertyName.Length > 0)
                    {
                        if (trimmedPropertyName[0] == '.')
                        {
                            trimmedPropertyName = trimmedPropertyName.Remove(0, 1);
                        }
                    }

                    // return result.
                    return trimmedPropertyName;
                }
            }
            catch (Exception)
            {
            }

            // return original
            return propertyName;
        }

        /// <summary>
        /// Returns true, if the attribute should be internal.
        /// </summary>
        public static bool IsInternalAttribute(
            string attributeName, string attributeComment, bool isDkiAttribute = false)
        {
            // Tests run in order and the first match returns true. Names are compared
            // case-sensitively (ordinal), the comment ignoring case. A null name or comment fails
            // these tests without throwing, because String.Equals accepts null and the prefix test
            // checks for it first.
            try
            {
                if (String.Equals(attributeName, FTConst.attrName_ExtensionXMLFilename, StringComparison.Ordinal))
                {
                    return true;
                }

                if (String.Equals(attributeName, FTConst.attrName_ExtensionProductVersion, StringComparison.Ordinal))
                {
                    return true;
                }

                // Any name that starts with the internal prefix counts, not only exact matches.
                if (!String.IsNullOrEmpty(attributeName) && attributeName.StartsWith(FTConst.prefix_InternalAttributePrefix, StringComparison.Ordinal))
                {
                    return true;
                }

                if (String.Equals(attributeComment, FTConst.attrComment_InternalAttribute, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }

                // The last two tests depend on the flag: the CM part-number name is internal only
                // when isDkiAttribute is true, and the part name only when it is false.
                if (isDkiAttribute && String.Equals(attributeName, FTConst.attrName_CMPartNumber, StringComparison.Ordinal))
                {
                    return true;
                }

                if (!isDkiAttribute && String.Equals(attributeName, FTConst.attrName_Part, StringComparison.Ordinal))
                {
                    return true;
                }
            }
            catch (Exception)
            {
            }

            // Reached when no test matched; the empty catch also ends here, so an exception yields
            // false.
            return false;
        }

        /// <summary>
        /// The link attributes that a component of the parts provider offers whether or not the
        /// user set them (see FTComponentToFlexListAdapter.GetSupportedProperties).
        /// </summary>
        protected static bool IsPartLink(string linkName)
        {
            // Array.IndexOf uses default string equality, which is ordinal and case-sensitive, so
            // only exact names match. A new array is built on each call.
            return Array.IndexOf(new[] { FTConst.CATTR_SWAP, FTConst.CATTR_LINK_DATASHEET, FTConst.CATTR_LINK_CAD, FTConst.CATTR_LINK_IMAGE, FTConst.CATTR_LINK_PRODUCT, FTConst.CATTR_LINK_ACCESSORIES }, linkName) >= 0;
        }

        /// <summary>
        /// The link attributes that a line of the parts provider's configurator offers (see
        /// FTLineToFlexListAdapter.GetSupportedProperties).
        /// </summary>
        protected static bool IsSpecialLinkProperty(string attributeName)
        {
            // The same exact, case-sensitive membership test as IsPartLink, over eight attribute
            // names.
            return Array.IndexOf(new[] { FTConst.AttributeNameMacMarkingGroup, FTConst.AttributeNameMacMarkingNumber, FTConst.AttributeNameMacMarkingText, FTConst.AttributeNameMacMarkingComhandle, FTConst.AttributeNameLinkExtension, FTConst.AttributeNameLinkPrint, FTConst.AttributeNameLinkFile, FTConst.AttributeNameLinkMarkingStyle }, attributeName) >= 0;
        }

        /// <summary>
        /// A product of the parts provider's catalogue: its catalogue record has a part number, or
        /// it is part of a configured wire bus.
        /// </summary>
        protected static bool IsZalleviaProduct(FTComponent.DkiInfo dki, string wireBusId)
        {
            // Either condition is enough: a non-blank part_nr on a non-null dki, or a non-blank
            // wireBusId even when dki is null. Null, empty or whitespace-only values count as
            // absent.
            return (dki != null && !String.IsNullOrWhiteSpace(dki.part_nr)) || !String.IsNullOrWhiteSpace(wireBusId);
        }

        /// <summary>
        /// A line made by the parts provider's configurator, which tags it with its user tag.
        /// </summary>
        protected static bool IsZalleviaConfigurator(object dki, string macUserTag)
        {
            // Any non-blank macUserTag gives true; a null, empty or whitespace-only tag gives
            // false.
            return !String.IsNullOrWhiteSpace(macUserTag);
        }

        /// <summary>
        /// Returns true, if the attribute is ignored for flex.list.
        /// </summary>
        public static bool IsIgnoredPlugAttribute(
            string attributeName)
        {
            // Eight exact, case-sensitive matches: connector 1 and connector 2 with their label
            // and pin-label names, the sub-connectors name and the script name. No try block is
            // needed, since String.Equals does not throw on null.
            if (String.Equals(attributeName, FTConst.attrName_Connector1, StringComparison.Ordinal))
            {
                return true;
            }
            if (String.Equals(attributeName, FTConst.attrName_Connector1Label, StringComparison.Ordinal))
            {
                return true;
            }
            if (String.Equals(attributeName, FTConst.attrName_Connector1Pinlabel, StringComparison.Ordinal))
            {
                return true;
            }
            if (String.Equals(attributeName, FTConst.attrName_Connector2, StringComparison.Ordinal))
            {
                return true;
            }
            if (String.Equals(attributeName, FTConst.attrName_Connector2Label, StringComparison.Ordinal))
            {
                return true;
            }
            if (String.Equals(attributeName, FTConst.attrName_Connector2Pinlabel, StringComparison.Ordinal))
            {
                return true;
            }
            if (String.Equals(attributeName, FTConst.attrName_SubConnectors, StringComparison.Ordinal))
            {
                return true;
            }
            if (String.Equals(attributeName, FTConst.attrName_Script, StringComparison.Ordinal))
            {
                return true;
            }

            // A null name, or any name not listed, falls through to false.
            return false;
        }

        /// <summary>
        /// Returns true, if a component should be treated as parts provider in flex.list exports. This requires
        /// the part number to be set correctly and the component must have a valid supplier.
        /// </summary>
        public static bool IsPartsProviderComponentForExport(FTComponent.DkiInfo pdrConfig, string supplier)
        {
            // All three conditions must hold, checked in order: a config is present, part_nr is
            // not blank, and the supplier matches. A record with part_nr "123" passes only if the
            // supplier test also succeeds; part_nr "  " fails.
            if (pdrConfig == null)
            {
                return false;
            }

            if (String.IsNullOrWhiteSpace(pdrConfig.part_nr))
            {
                return false;
            }

            // Compared to a fixed supplier name with OrdinalIgnoreCase, so different casing is
            // accepted, but extra spaces or a null supplier are not.
            if (!String.Equals(supplier, "Zallevia", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a list of all drawing layers (identified by absolute position) that should be excluded from 
        /// export.
        /// </summary>
        public static List<int> GetListOfDrawingLayersToExclude(FTCircuit circuit)
        {
            // Four guard clauses return null: no circuit, no layer settings, showLayers switched
            // off, or no layer array. Null is therefore the single answer for "exclude nothing";
            // the method never returns an empty list.
            if (circuit == null)
                return null;

            if (circuit.DrawingLayers == null)
                return null;

            if (!circuit.DrawingLayers.showLayers)
                return null;

            if (circuit.DrawingLayers.Layers == null)
                return null;

            try
            {
                List<int> excludedDrawingLayers = null; // Create the list lazy...

                // Results are array positions, not layer ids: layers [visible, hidden, null,
                // hidden] give [1, 3]. Null entries are skipped but still use up their index.
                for (int layerIndex = 0; layerIndex < circuit.DrawingLayers.Layers.Length; layerIndex++)
                {
                    FTCircuit.DrawingLayer drawingLayer = circuit.DrawingLayers.Layers[layerIndex];

                    if (drawingLayer != null)
                    {
                        if (!drawingLayer.visible)
                        {
                            if (excludedDrawingLayers == null)
                            {
                                excludedDrawingLayers = new List<int>();
                            }

                            excludedDrawingLayers.Add(layerIndex);
                        }
                    }
                }

                // ...and return it here. It will be null if empty.
                return excludedDrawingLayers;
            }
            catch (Exception)
            {

            }

            // Reached only after an exception inside the loop.
            return null;
        }

        /// <summary>
        /// Searches recursivley for the final target connector by following connections, follow trough components (with own script or macro) to find the deepest connector.
        /// Detect connectors already visited with seenConnectors
        /// </summary>
        protected FTConnector FindRealTargetConnector(FTConnector start, List<FTConnector> seenConnectors = null)
        {
            // Each hop goes through GetPotentialComponents, whose lookup is built on first use in
            // Cache. The search stops and returns start as soon as start is not a Component, its
            // _f35c2_ flag is false, or it has no ~PotentialTarget value. Recursive calls pass the
            // same seenConnectors list along, so the whole chain shares one record of visited
            // connectors.
            try
            {
                // Safeguard variable to detect and prevent endless recursions.
                if(seenConnectors == null)
                {
                    seenConnectors = new List<FTConnector>();
                }

                // If this connector is already known, do not do circular recursion. Return the current connector instead.
                if (seenConnectors.Contains(start))
                {
                    // Example: a cycle A→B→A ends when A is met the second time, and A becomes the
                    // result of the whole chain.
                    return start;
                }

                // A null start is added here as well; reading start.component on the next line
                // then throws, and the catch makes the result null.
                seenConnectors.Add(start);

                if (start.component.type != FTObject.ObjectType.Component)
                {
                    return start;
                }

                // A normal component without potential role is the real target.
                if (!start.component._f35c2_)
                {
                    return start;
                }

                // Collect all potential receivers and follow the first connected one
                string potential = start.component.GetAttributeValue("~PotentialTarget");
                if (String.IsNullOrEmpty(potential))
                {
                    return start;
                }

                List<FTConnector> connectors = new List<FTConnector>();
                List<FTComponent> potentialComponents;
                // A ~PotentialTarget value with no registered components, or with components whose
                // only connected connector is start, falls through to null, not to start.
                if (GetPotentialComponents().TryGetValue(potential, out potentialComponents))
                {
                    foreach (FTComponent component in potentialComponents)
                    {
                        foreach (FTConnector connectorFromComponent in component.GetAllConnectors(connectors))
                        {
                            // The first connector, in component then connector order, that has a
                            // connection and is not start decides the result: the search recurses
                            // on the connector stored in that connection and returns its answer
                            // unchanged.
                            if (connectorFromComponent.connection != null && connectorFromComponent != start)
                            {
                                return FindRealTargetConnector(connectorFromComponent.connection, seenConnectors);
                            }
                        }                        
                    }
                }
            }
            catch (Exception)
            {

            }

            // Also the result after any exception in the search.
            return null;
        }

        /// <summary>
        /// Reorders the three connectors of a component according to its TriConStyle and the
        /// connector src_con. Only lists of exactly three are changed; null, other sizes, an
        /// unknown style or any exception return cons unchanged. The result can hold fewer than
        /// three entries, because unconnected connectors are dropped and each style keeps either
        /// one corner group or the other two.
        /// </summary>
        public static List<FTConnector> SortConnectorsForMacros(FTComponent tri, FTConnector src_con, List<FTConnector> cons)
        {
            if (cons == null || cons.Count != 3)
            {
                // Null and lists of any other length come back as the same instance.
                return cons;
            }

            try
            {
                // Sort as needed.
                List<FTConnector> sortedCons = new List<FTConnector>(cons.Count);

                List<FTConnector> consSw = new List<FTConnector>(1);
                List<FTConnector> consSe = new List<FTConnector>(1);
                List<FTConnector> consNw = new List<FTConnector>(1);
                List<FTConnector> consNe = new List<FTConnector>(1);

                // Sort the connectors into their corners.
                foreach (FTConnector conn in cons)
                {
                    // Connectors without a connection are left out of every group, and so out of
                    // the result.
                    if (conn.connection != null)
                    {
                        // GetLineDirection values 4, 6, 8 and 2 go to consSw, consSe, consNw and
                        // consNe; any other value drops the connector from the result.
                        int corner = conn.GetLineDirection();

                        if (corner == 4)
                        {
                            consSw.Add(conn);
                        }
                        else if (corner == 6)
                        {
                            consSe.Add(conn);
                        }
                        else if (corner == 8)
                        {
                            consNw.Add(conn);
                        }
                        else if (corner == 2)
                        {
                            consNe.Add(conn);
                        }
                    }
                }

                // Put the label connectors at the end of 'sortedCons'.
                switch (tri.GraphProps.triConStyle)
                {
                    // Example for BRS: if src_con is in consNe, the result is consSe followed by
                    // consSw; otherwise it is consNe alone. The other styles pair groups the same
                    // way: BRN uses consNw against consSe+consSw, BRW consSw against
                    // consNe+consNw, and BRE consSe against consNe+consNw.
                    case FTComponent.ComponentGraphics.TriConStyle.BRS:
                        if (!consNe.Contains(src_con))
                        {
                            sortedCons.AddRange(consNe);
                        }
                        else
                        {
                            sortedCons.AddRange(consSe);
                            sortedCons.AddRange(consSw);
                        }
                        break;

                    case FTComponent.ComponentGraphics.TriConStyle.BRN:
                        if (!consNw.Contains(src_con))
                        {
                            sortedCons.AddRange(consNw);
                        }
                        else
                        {
                            sortedCons.AddRange(consSe);
                            sortedCons.AddRange(consSw);
                        }
                        break;

                    case FTComponent.ComponentGraphics.TriConStyle.BRW:
                        if (!consSw.Contains(src_con))
                        {
                            sortedCons.AddRange(consSw);
                        }
                        else
                        {
                            sortedCons.AddRange(consNe);
                            sortedCons.AddRange(consNw);
                        }
                        break;

                    case FTComponent.ComponentGraphics.TriConStyle.BRE:
                        if (!consSe.Contains(src_con))
                        {
                            sortedCons.AddRange(consSe);
                        }
                        else
                        {
                            sortedCons.AddRange(consNe);
                            sortedCons.AddRange(consNw);
                        }
                        break;

                    // Any other style returns the input list in its original order.
                    default:
                        return cons;
                }

                return sortedCons;
            }
            catch
            {
            }

            // A failure in the loop or the switch, such as a null tri or GraphProps, also returns
            // the input list.
            return cons;
        }

        /// <summary>
        /// Collects all components that are potentitial receivers and maps them to their potential by the '~PotentialTarget' attribute
        /// </summary>
        /// <returns>Dictionary of potential to list of components</returns>
        protected Dictionary<string, List<FTComponent>> GetPotentialComponents()
        {
            // Built once per Cache: once PotentialComponents is set, later calls return the same
            // dictionary without scanning again, even when it is empty.
            try
            {
                // Lazy initialize the class if not yet done
                if (Cache == null)
                {
                    // Initialize creates Cache when there is none, so Cache is non-null from here
                    // on.
                    Initialize();
                }

                // Check cache and return
                if (Cache.PotentialComponents != null)
                {
                    return Cache.PotentialComponents;
                }

                // Stored in the cache before the scan starts; the final return reads back this
                // same instance.
                Cache.PotentialComponents = new Dictionary<string, List<FTComponent>>();

                // List of circuits to search for
                List<FTCircuit> searchCircuits = new List<FTCircuit>();

                // With a project, all of its circuits are scanned; ParentCircuit alone is used
                // only when there is no project. With neither, the dictionary stays empty but is
                // still cached.
                if (ParentProject != null)
                {
                    searchCircuits.AddRange(ParentProject.GetAllCircuits());
                }
                else if (ParentCircuit != null)
                {
                    searchCircuits.Add(ParentCircuit);
                }

                foreach (FTCircuit searchCircuit in searchCircuits)
                {
                    foreach (FTComponent checkComponent in searchCircuit.Components)
                    {
                        // Uses the same two tests FindRealTargetConnector applies to start: type
                        // Component and _f35c2_ true.
                        if (checkComponent.type == FTObject.ObjectType.Component && checkComponent._f35c2_)
                        {
                            string potential = checkComponent.GetAttributeValue("~PotentialTarget");
                            if (!String.IsNullOrEmpty(potential))
                            {
                                List<FTComponent> lookupCpt;
                                // Keys are the exact ~PotentialTarget strings, compared
                                // case-sensitively by the default dictionary comparer. Components
                                // sharing a value collect in one list, in circuit and component
                                // order.
                                if (Cache.PotentialComponents.TryGetValue(potential, out lookupCpt))
                                {
                                    lookupCpt.Add(checkComponent);                                    
                                }
                                else
                                {
                                    lookupCpt = new List<FTComponent>() { checkComponent };
                                    Cache.PotentialComponents.Add(potential, lookupCpt);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return Cache.PotentialComponents;
        }

        #endregion

        #region Default implementations

        /// <summary>
        /// Default for adapters without child classes: an iterator that yields nothing, so callers
        /// get an empty sequence, never null.
        /// </summary>
        public virtual IEnumerable<FlexListObjectClass> GetSupportedSubClasses()
        {
            // Return an empty list by default.
            yield break;
        }

        /// <summary>
        /// The same empty default for sub-objects; selectParam is not read.
        /// </summary>
        public virtual IEnumerable<IFlexListObject> GetAllSubObjectsOf(FlexListSelectParam selectParam)
        {
            // Return an empty list by default.
            yield break;
        }

        /// <summary>
        /// Order of checks: a null parameter or empty class name gives null; a name equal to this
        /// adapter's own ObjectClass.Name, ignoring case, returns this instance; otherwise the
        /// first entry of DefaultObjectClasses.All with that name and a delegate builds a new
        /// dummy. Example: "PAGE" asked of an adapter of another class returns a new
        /// FTCircuitToFlexListAdapter. An unknown name gives null.
        /// </summary>
        public virtual IFlexListObject GetDummyObjectFor(FlexListSelectParam selectParam)
        {
            if (selectParam == null || String.IsNullOrEmpty(selectParam.ObjectClass))
            {
                return null;
            }

            // Check if the current class is requested...
            if (String.Equals(selectParam.ObjectClass, ObjectClass.Name, StringComparison.OrdinalIgnoreCase))
            {
                // Returns the live adapter itself, not a dummy, when its own class is requested.
                return this;
            }
            // ... or one of the default ones.
            foreach (FlexListObjectClass objectClass in DefaultObjectClasses.All)
            {
                if (objectClass != null && objectClass.CreateDummyObject != null && String.Equals(selectParam.ObjectClass, objectClass.Name, StringComparison.OrdinalIgnoreCase))
                {
                    return objectClass.CreateDummyObject();
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        /// Gets or sets a reference to the project that the 'wrapped object' lives in.
        /// </summary>
        public virtual FTProject ParentProject { get; protected set; }

        /// <summary>
        /// Gets or sets a reference to the circuit that the 'wrapped object' lives in.
        /// </summary>
        public virtual FTCircuit ParentCircuit { get; protected set; }

        /// <summary>
        /// Gets or sets a reference for caching evaluation results
        /// </summary>
        internal EvaluationCache Cache { get; set; }

        /// <summary>
        /// GetPotentialComponents calls this lazily when Cache is null; calling it directly resets
        /// the cache. An existing cache object is kept and cleared rather than replaced, so any
        /// code holding the same EvaluationCache reference sees the cleared state.
        /// </summary>
        public virtual void Initialize()
        {
            // Lazy initialize the cache object
            if (Cache == null)
                Cache = new EvaluationCache();
            else
                Cache.Clear();
        }

        /// <summary>
        /// Gets string representation of the object, for assistance in debugging.
        /// </summary>
        public override string ToString()
        {
            // With no wrapped object the default type text is returned; otherwise the text is the
            // class name, a colon and space, then the wrapped object's own ToString text.
            if (WrappedObject == null)
            {
                return base.ToString();
            }
            else
            {
                return ObjectClass.Name + ": " + WrappedObject.ToString();
            }
        }
    }
}
