namespace GalriVia
{
    // The obfuscated names under which callers read the constants of FTConst.cs, matched by their
    // use and by declaration order (the Topic* constants take no number).
    public static partial class FTConst
    {
        public static string _f3fb7_ { get { return UpdateDateKey; } }
        public static string _f3fb8_ { get { return UpdateDateAttribute; } }
        public static char _f3fb9_ { get { return ConcatChar; } }
        public static string _f3fba_ { get { return ConcatString; } }
        public static string _f3fbb_ { get { return NameValueSeparator; } }
        public static string _f3fbc_ { get { return ParamMarker; } }
        public static string _f3fbd_ { get { return ParamUnit; } }
        public static string _f3fbe_ { get { return ParamName; } }
        public static string _f3fbf_ { get { return ParamVariable; } }
        public static string _f3fc0_ { get { return KeyNone; } }
        public static string _f3fc1_ { get { return KeyControl; } }
        public static string _f3fc2_ { get { return KeyShift; } }
        public static string _f3fc3_ { get { return Words; } }
        public static string _f3fc4_ { get { return TextID; } }
        public static string _f3fc5_ { get { return PosNo; } }
        public static string _f3fc6_ { get { return DKISupplier; } }
        public static string _f3fc7_ { get { return Products; } }
        public static string _f3fc8_ { get { return DKISymbolName; } }
        public static string _f3fc9_ { get { return DKIPartNumber; } }
        public static string _f3fca_ { get { return DKICustomPartNumber; } }
        public static string _f3fcb_ { get { return DKIType; } }
        public static string _f3fcc_ { get { return DKIProductName; } }
        public static string _f3fcd_ { get { return DKIRemark; } }
        public static string _f3fce_ { get { return DKIDescription; } }
        public static string _f3fcf_ { get { return LabelNumberOfWires; } }
        public static string _f3fd0_ { get { return DKIPackagingUnit; } }
        public static string _f3fd1_ { get { return DKIArticleDesignation; } }
        public static string _f3fd2_ { get { return DKIOther; } }
        public static string _f3fd3_ { get { return DKIUnit; } }
        public static string _f3fd4_ { get { return DKIIdentCode1; } }
        public static string _f3fd5_ { get { return DKIIdentCode2; } }
        public static string _f3fd6_ { get { return DKIxStroke; } }
        public static string _f3fd7_ { get { return DKIWebDocuments; } }
        public static string _f3fd8_ { get { return DKIWebDataSheet; } }
        public static string _f3fd9_ { get { return DKIWebAccessories; } }
        public static string _f3fda_ { get { return DKIWebCAD; } }
        public static string _f3fdb_ { get { return DKIWebPartImagePhoto; } }
        public static string _f3fdc_ { get { return DKIWebPartImageSymbol; } }
        public static string _f3fdd_ { get { return DKIWebPartImageLineDraw; } }
        public static string _f3fde_ { get { return DKIWebSpareParts; } }
        public static string _f3fdf_ { get { return UriPrefix; } }
        public static string _f3fe0_ { get { return UriPrefixUpper; } }
        public static string _f3fe1_ { get { return SvgAnimation; } }
        public static string _f3fe2_ { get { return Blockly; } }
        public static string _f3fe3_ { get { return BlocklyWorkspace; } }
        public static string _f3fe5_ { get { return ColumnHeaderFindTarget; } }
        public static string _f3fe6_ { get { return TitleLocation; } }
        public static string _f3fe7_ { get { return TabConnectionLabels; } }
        public static string _f3fe8_ { get { return ColumnHeaderNumberOfItems; } }
        public static string _f3fe9_ { get { return ColumnHeaderLineSourceComponent; } }
        public static string _f3fea_ { get { return ColumnHeaderLineSourceConnector; } }
        public static string _f3feb_ { get { return ColumnHeaderLineTargetComponent; } }
        public static string _f3fec_ { get { return ColumnHeaderLineTargetConnector; } }
        public static string _f3fed_ { get { return TargetIDFrom; } }
        public static string _f3fee_ { get { return TargetIDTo; } }
        public static string _f3fef_ { get { return ColumnHeaderItemPos; } }
        public static string _f3ff0_ { get { return DKIListPriceUnitEUR; } }
        public static string _f3ff1_ { get { return DKICableType; } }
        public static string _f3ff2_ { get { return DKICableCrossSection; } }
        public static string _f3ff3_ { get { return DKICableLength; } }
        public static string _f3ff4_ { get { return DKITubeCrossSection; } }
        public static string _f3ff5_ { get { return DKITubeLength; } }
        public static string _f3ff6_ { get { return ObjectID; } }
        public static string _f3ff7_ { get { return DotObjectID; } }
        public static string _f3ff8_ { get { return VirtualObjects; } }
        /// <summary>The description of pages for internal use, which the project window hides.</summary>
        public static string HiddenCircuitDescription { get { return VirtualObjects; } }
        public static string _f3ff9_ { get { return RefLocation; } }
        public static string _f3ffa_ { get { return DotRefLocation; } }
        public static string _f3ffb_ { get { return RefDescription; } }
        public static string _f3ffc_ { get { return DotRefDescription; } }
        public static string _f3ffd_ { get { return TerminalDesignation; } }
        public static string _f3ffe_ { get { return DotTerminalDesignation; } }
        public static string _f3fff_ { get { return TerminalStripDesignation; } }
        public static string _f4000_ { get { return DotTerminalStripDesignation; } }
        public static string _f4001_ { get { return TerminalLevel; } }
        public static string _f4002_ { get { return DotTerminalLevel; } }
        public static string _f4003_ { get { return CableBundleDesignation; } }
        public static string _f4004_ { get { return DotCableBundleDesignation; } }
        public static string _f4005_ { get { return PotentialDesignation; } }
        public static string _f4006_ { get { return DotPotentialDesignation; } }
        public static string _f4007_ { get { return PotentialTarget; } }
        public static string _f4008_ { get { return DotPotentialTarget; } }
        public static string _f4009_ { get { return _ObjectsToBePlaced; } }
        public static string _f400a_ { get { return DefaultDesignationFormat; } }
        public static string _f400b_ { get { return DesignationFormat; } }
        public static string _f400c_ { get { return ProjectDesignationFormat; } }
        public static bool _f400d_ { get { return DesignationFlagA; } }
        public static bool _f400e_ { get { return DesignationFlagB; } }
        public static bool _f400f_ { get { return DesignationFlagC; } }
        public static bool _f4010_ { get { return DesignationFlagD; } }
        public static string _f4011_ { get { return PageDesignationFormat; } }
        public static bool _f4012_ { get { return PageDesignationFlag; } }
        // The defaults the cross-reference format editors reset to.
        public static string DefaultReferenceFormat { get { return _f4011_; } }
        public static string DefaultFormatDesignation { get { return _f4011_; } }
        public static bool DefaultSuppressInherited { get { return _f4012_; } }
        public static bool DefaultSuppressInheritedData { get { return _f4012_; } }
        public static string _f4013_ { get { return StateChangeover; } }
        public static string _f4014_ { get { return StateReady; } }
        public static string _f4015_ { get { return StateReadyDefault; } }
        public static string _f4025_ { get { return PlaceholderPageNumber; } }
        public static string _f4026_ { get { return PlaceholderPageDescription; } }
        public static string _f4027_ { get { return PlaceholderPageCircuit; } }
        public static string _f4028_ { get { return PlaceholderPageLocation; } }
        public static string _f4029_ { get { return PlaceholderPageInstallation; } }
        public static string _f402a_ { get { return PlaceholderPageFileDateTime; } }
        public static string _f402b_ { get { return PlaceholderPageFileName; } }
        public static string _f402c_ { get { return PlaceholderPageFullFilePath; } }
        public static string _f402d_ { get { return PlaceholderProjectFullFilePath; } }
        public static string _f402e_ { get { return PlaceholderPageFileDate; } }
        public static string _f402f_ { get { return PlaceholderPageFileTime; } }
        public static string _f4030_ { get { return PlaceholderTotalPages; } }
        public static string _f4031_ { get { return PlaceholderParentDescription; } }
        public static string _f4032_ { get { return PlaceholderProjectDescription; } }
        public static string _f4033_ { get { return PlaceholderUserName; } }
        public static string IDColumnName { get { return TextID; } }

        // The web-link attribute names under the names ExportLinks uses.
        public static string ExtWebLink_Documentation { get { return DKIWebDocuments; } }
        public static string ExtWebLink_Datasheet { get { return DKIWebDataSheet; } }
        public static string ExtWebLink_Accessories { get { return DKIWebAccessories; } }
        public static string ExtWebLink_CAD { get { return DKIWebCAD; } }
        public static string ExtWebLink_Spareparts { get { return DKIWebSpareParts; } }

        // Reference keys under the names the text-link update (FTCircuits.cs) uses.
        /// <summary>Key of an object's own designation in the references (designation + ".~ObjectID").</summary>
        public static string ReferenceKey_OriginalName { get { return DotObjectID; } }
        /// <summary>The attribute whose comment holds the potential an object belongs to.</summary>
        public static string Potential { get { return PotentialTarget; } }
        public static string PotentialKey { get { return PotentialTarget; } }
        public static string PotentialDesignationKey { get { return PotentialDesignation; } }
        /// <summary>The attribute holding an object's place ("column\trow") on the page.</summary>
        public static string PLCDesignationKey { get { return RefLocation; } }
        public static string PageReferenceKey { get { return DotRefLocation; } }
        /// <summary>The attribute a dimension object keeps its measured value text in.</summary>
        public static string DimensionValueKey = "~DimensionValueString";
        /// <summary>
        /// The attribute-comment keyword that makes a user attribute take its value from the
        /// object's own attributes instead of the device data.
        /// </summary>
        public static string DEFTEXT_KEYWORD = "DEFTEXT";
        /// <summary>
        /// The product-data attributes naming the maker of a part for the device-data reader. The
        /// product data of this program has one maker column, the supplier, so both name it.
        /// </summary>
        public static string DEVICE_COLUMN_MANUFACTURER { get { return DKISupplier; } }
        public static string DEVICE_COLUMN_SUPPLIER { get { return DKISupplier; } }

        // Attribute names, comments and text suffixes the FlexList adapters compare against. Where this
        // model has the same attribute the name is joined to it; the others have no twin here: nothing
        // in the program sets attributes of these names, so the lists only hide or skip such attributes.
        public static string CATTR_LINK_DATASHEET { get { return DKIWebDataSheet; } }
        public static string CATTR_LINK_CAD { get { return DKIWebCAD; } }
        public static string CATTR_LINK_IMAGE { get { return DKIWebPartImagePhoto; } }
        public static string CATTR_LINK_ACCESSORIES { get { return DKIWebAccessories; } }
        public static string CATTR_LINK_MANUAL { get { return DKIWebDocuments; } }
        public static string KEY_HNAME { get { return DKIArticleDesignation; } }
        public static string KEY_HDESCRIPTION { get { return DKIDescription; } }
        public static string KEY_CUSTOMER_DATA1 { get { return DKICustomPartNumber; } }
        public static string attrName_CMPartNumber { get { return DKICustomPartNumber; } }
        public static string attrName_Part { get { return DKIPartNumber; } }
        public static string PartNumberAttribName { get { return DKIPartNumber; } }
        public static string DescriptionAttribName { get { return DKIDescription; } }
        public static string KEY_HTAG { get { return PotentialDesignation; } }
        public static string KEY_HTARGET_LOCATION { get { return PotentialTarget; } }
        public static string CATTR_LINK_PRODUCT = "~CATTR_LINK_PRODUCT";
        public static string CATTR_LINK_CONFIGURATOR = "~CATTR_LINK_CONFIGURATOR";
        public static string CATTR_SWAP = "~CATTR_SWAP";
        public static string CATTR_WIREBUSID = "~CATTR_WIREBUSID";
        public static string CATTR_TEXT_OPT1 = "~CATTR_TEXT_OPT1";
        public static string attrName_ExtensionXMLFilename = "~attrName_ExtensionXMLFilename";
        public static string attrName_ExtensionProductVersion = "~attrName_ExtensionProductVersion";
        public static string attrComment_InternalAttribute = "~attrComment_InternalAttribute";
        public static string attrName_Connector1 = "~attrName_Connector1";
        public static string attrName_Connector1Label = "~attrName_Connector1Label";
        public static string attrName_Connector1Pinlabel = "~attrName_Connector1Pinlabel";
        public static string attrName_Connector2 = "~attrName_Connector2";
        public static string attrName_Connector2Label = "~attrName_Connector2Label";
        public static string attrName_Connector2Pinlabel = "~attrName_Connector2Pinlabel";
        public static string attrName_SubConnectors = "~attrName_SubConnectors";
        public static string attrName_Script = "~attrName_Script";
        public static string COMMENT_customLink = "~COMMENT_customLink";
        public static string AttributeViewOnlyInVertexgraphic = "~AttributeViewOnlyInVertexgraphic";
        public static string AttributeNameMacUserTag = "~AttributeNameMacUserTag";
        public static string AttributeNameMacMarkingGroup = "~AttributeNameMacMarkingGroup";
        public static string AttributeNameMacMarkingNumber = "~AttributeNameMacMarkingNumber";
        public static string AttributeNameMacMarkingText = "~AttributeNameMacMarkingText";
        public static string AttributeNameMacMarkingComhandle = "~AttributeNameMacMarkingComhandle";
        public static string AttributeNameLinkExtension = "~AttributeNameLinkExtension";
        public static string AttributeNameLinkPrint = "~AttributeNameLinkPrint";
        public static string AttributeNameLinkFile = "~AttributeNameLinkFile";
        public static string AttributeNameLinkMarkingStyle = "~AttributeNameLinkMarkingStyle";
        public static string AttributeNameOverwriteDescription = "~AttributeNameOverwriteDescription";
        public static string ATTR_NAME_TITLE = "~ATTR_NAME_TITLE";
        public static string FTOBJECTCROSSREFTARGET = "~FTOBJECTCROSSREFTARGET";
        public static string FTOBJECTCROSSREFRIGHTTARGET = "~FTOBJECTCROSSREFRIGHTTARGET";
        public static string FTOBJECTCROSSREFLEFTTARGET = "~FTOBJECTCROSSREFLEFTTARGET";
        /// <summary>Name prefix of internal attributes the lists leave out.</summary>
        public static string prefix_InternalAttributePrefix = "~~";

        // The parameter display attributes of the component properties dialog: name prefix and
        // the flags kept in the attribute's comment.
        public static string UserAttribParamDisplayStringPrefix { get { return _f3fbb_; } }
        public static string DisplayValue { get { return ParamMarker; } }
        public static string DisplayUnit { get { return ParamUnit; } }
        public static string DisplayDescription { get { return ParamName; } }
        public static string DisplayVariable { get { return ParamVariable; } }

        /// <summary>
        /// The answers the licence query returns when the licence library (local or server) cannot
        /// be asked; the callers compare every answer with them before reading a number.
        /// </summary>
        public static string LicenseError = "~LicenseError";
        public static string LicenseServerError = "~LicenseServerError";

        // Another version's names 004's dialogs use for attributes this model already has.
        /// <summary>The potential dialog: identifier and target of a potential, and the text link keys of their labels (designation + key).</summary>
        public static string AttrIdentifier { get { return PotentialDesignation; } }
        public static string AttrTarget { get { return PotentialTarget; } }
        public static string AttrIdentifierText { get { return DotPotentialDesignation; } }
        public static string AttrTargetText { get { return DotPotentialTarget; } }
        /// <summary>The part number and symbol name columns of the product lists.</summary>
        public static string PART_NR_KEY { get { return DKIPartNumber; } }
        public static string PartNr { get { return DKIPartNumber; } }
        public static string SymbolName { get { return DKISymbolName; } }
        /// <summary>The web link menu of a catalogue product (the link kinds).</summary>
        public static string WebLinkDocumentation { get { return DKIWebDocuments; } }
        public static string WebLinkDatasheet { get { return DKIWebDataSheet; } }
        public static string WebLinkAccessories { get { return DKIWebAccessories; } }
        public static string WebLinkCad { get { return DKIWebCAD; } }
        public static string WebLinkSpareParts { get { return DKIWebSpareParts; } }
        /// <summary>The key prefix of a catalogue product's own (external) web links; the rest of the key is the menu text.</summary>
        public static string EXTERNAL_WEBLINK_KEY_PREFIX { get { return UriPrefix; } }
    }
}
