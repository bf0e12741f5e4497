namespace GalriVia
{
    // The obfuscated names under which callers read the constants of FTConst.cs, matched by their
    // use and by declaration order (the Topic* constants take no number).
    public static partial class FTConst
    {
        public static string _f3fb8_ { get { return UpdateDateAttribute; } }
        public static string _f3fd1_ { get { return DKIArticleDesignation; } }
        /// <summary>The description of pages for internal use, which the project window hides.</summary>
        public static string HiddenCircuitDescription { get { return VirtualObjects; } }
        // The defaults the cross-reference format editors reset to.
        public static string DefaultReferenceFormat { get { return PageDesignationFormat; } }
        public static string DefaultFormatDesignation { get { return PageDesignationFormat; } }
        public static bool DefaultSuppressInherited { get { return PageDesignationFlag; } }
        public static bool DefaultSuppressInheritedData { get { return PageDesignationFlag; } }
        public static string _f4013_ { get { return StateChangeover; } }
        public static string _f4015_ { get { return StateReadyDefault; } }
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
        public static string UserAttribParamDisplayStringPrefix { get { return NameValueSeparator; } }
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
