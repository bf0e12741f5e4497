/*
 * Adds a heading, a group function and an auto-wrap flag to the base column settings. These three
 * are carried through copying, XML saving and loading, and equality checks, and each of those
 * steps runs the base class's version first. The two text properties never hand out null, because
 * both their getters and their setters turn null into an empty string.
 */
using ValdeVan.Common;
using ValdeVan.Common.Extensions;
using ValdeVan.FluidTools.Table.Base;
using System;
using System.Xml;

namespace ValdeVan.FluidTools.FlexList.Base
{
    /// <summary>
    /// Konfiguration einer Liste
    /// </summary>
    public class FlexListColumnProperties : ColumnProperties
    {
        private string m_Heading;

        private string m_GroupFunction;

        public string Heading
        {
            // Until the first read the backing field may still be null. Save checks the field
            // itself with IsNullOrEmpty, which covers both null and empty.
            get => this.m_Heading ?? (m_Heading = "");
            set => this.m_Heading = value ?? "";
        }

        public string GroupFunction
        {
            get => this.m_GroupFunction ?? (m_GroupFunction = "");
            set => this.m_GroupFunction = value ?? "";
        }

        public bool AutoWrap { get; set; }

        /// <summary>
        /// AutoWrap under the program's short name.
        /// </summary>
        public bool _f5f16_ { get { return AutoWrap; } set { AutoWrap = value; } }


        public FlexListColumnProperties() : base()
        {
            // Standard values initialized in properties
        }

        /// <summary>
        /// The base constructor copies the inherited settings before the three added ones are taken
        /// over.
        /// </summary>
        protected FlexListColumnProperties( FlexListColumnProperties columnProperties ) : base( columnProperties )
        {
            this.Heading        = columnProperties.Heading;
            this.AutoWrap = columnProperties.AutoWrap;
            this.GroupFunction  = columnProperties.GroupFunction;
        }

        /// <summary>
        /// Create gives a fresh instance with default settings, whereas CreateCopy below carries
        /// over every setting.
        /// </summary>
        public override IColumnProperties Create()
        {
            return new FlexListColumnProperties();
        }

        public override IColumnProperties CreateCopy()
        {
            return new FlexListColumnProperties( this );
        }

        /// <summary>
        /// Xml-Steuerdaten der Konfiguration
        /// </summary>
        private static class XmlTags
        {
            public const string Heading = "heading";

            public const string AutoWrap  = "auto-wrap";

            public const string GroupFunction = "group-func";
        }


        #region Serialization

        public override bool Save(XmlNode node)
        {
            try
            {
                // Base attributes go on the node first. A failure there returns false without
                // writing the added ones.
                if (base.Save(node) == false)
                {
                    return false;
                }

                // Only non-default values are written: an empty heading or group function, or a
                // false AutoWrap, leaves no attribute. Load must therefore read an absent
                // attribute as empty text or false.
                if (string.IsNullOrEmpty(this.m_Heading) == false)
                {
                    node.AddAttribute(XmlTags.Heading, this.m_Heading);
                }

                if (this.AutoWrap == true)
                {
                    node.AddAttribute(XmlTags.AutoWrap, this.AutoWrap);
                }

                if (string.IsNullOrEmpty(this.m_GroupFunction) == false)
                {
                    node.AddAttribute(XmlTags.GroupFunction, this.m_GroupFunction);
                }

                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public override bool Load(XmlNode node)
        {
            try
            {
                // If the base load fails, the three added properties keep their current values.
                if (base.Load(node) == false)
                {
                    return false;
                }

                // The setters map a null result to an empty string, so a missing attribute cannot
                // leave Heading or GroupFunction null.
                this.Heading    = node.GetAttributeAsString(XmlTags.Heading);
                this.AutoWrap = node.GetAttributeAsBool(XmlTags.AutoWrap);
                this.GroupFunction  = node.GetAttributeAsString(XmlTags.GroupFunction);

                return true;
            }
            catch (Exception)
            {
            }
            // An exception during load reports false, while properties assigned before it keep
            // their new values.
            return false;
        }

        #endregion

        /// <summary>
        /// Vergleicht dieses FlexListColumnProperties-Objekt mit einem anderen, und prüft, ob alle Einstellungen dieselben sind.
        /// </summary>
        /// <param name="columnProperties"></param>
        /// <returns></returns>
        public override bool IsEqualTo( IColumnProperties columnProperties )
        {
            try
            {
                // Anything that is not a FlexListColumnProperties, including null, is unequal.
                var other = columnProperties as FlexListColumnProperties;
                if (other == null)
                {
                    return false;
                }

                if (ReferenceEquals( this, other ))
                {
                    return true;
                }

                if (base.IsEqualTo( other ) == false)
                {
                    return false;
                }

                // Comparing through the getters makes a null heading and an empty heading equal.
                // The match is case-sensitive.
                if (string.Equals( this.Heading, other.Heading, StringComparison.Ordinal ) == false)
                {
                    return false;
                }
                if (this.AutoWrap != other.AutoWrap)
                {
                    return false;
                }
                if (string.Equals( this.GroupFunction, other.GroupFunction, StringComparison.Ordinal ) == false)
                {
                    return false;
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
