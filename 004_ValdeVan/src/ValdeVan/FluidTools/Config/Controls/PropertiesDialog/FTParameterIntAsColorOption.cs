/*
 * Shows an FTParameterInt as a colour option in the properties dialog, keeping the colour in the
 * parameter's integer with red in the low byte. When no parameter is attached, value, reset and
 * the start colour fall back to the ColorOption base. Visibility, setting and reading values first
 * go through FTParameterOptionCommonBehaviour, which uses the same logic as the other parameter
 * options. When the common behaviour does not handle a call, the base option does, and GetValue
 * tries the base first. CreateCopy gives the new option the same parameter and parent component.
 */
using System;
using System.Drawing;
using ValdeVan.FluidTools.Config.Base;
using ValdeVan.FluidTools.Config.Base.Options;
using GalriVia;
using static GalriVia.FTKB;
using static GalriVia.FTKB.KBClass;
using FTParameter = GalriVia.FTKB.KBClass.FTParameter;
using FTParameters = GalriVia.FTKB.KBClass;
using DisplayClasses = ValdeVan.FluidTools.Config.Base.OptionDisplayFlags;
using IFTDependOption = ValdeVan.FluidTools.Config.Controls.PropertiesDialog.IFTParameterOption;

namespace ValdeVan.FluidTools.Config.Controls.PropertiesDialog
{
    public class FTParameterIntAsColorOption : ColorOption, IFTDependOption
    {
        /// <summary>
        /// The string GetOptionType returns for every instance.
        /// </summary>
        public static readonly string OptionType = "ftparam-int-color";

        private readonly FTParameters.FTParameterInt m_Parameter;
        public FTParameter Parameter
        {
            get { return m_Parameter; }
        }

        /// <summary>
        /// Set only by the three-argument constructor and the copy constructor; otherwise it stays
        /// null.
        /// </summary>
        public FTComponent ParentComponent { get; protected set; }

        public override Color Value
        {
            get
            {
                if (m_Parameter != null)
                {
                    // The parameter's integer is turned into a colour by
                    // LegacyCircuitReader.BgrToColor.
                    return LegacyCircuitReader.BgrToColor(m_Parameter.IntValue);
                }

                return base.Value;
            }
            set
            {
                if (m_Parameter != null)
                {
                    // Red goes into bits 0–7, green into bits 8–15 and blue into bits 16–23, and
                    // alpha is dropped. For example, R=255, G=128, B=0 gives 255 | 32768 = 33023
                    // (0x0080FF).
                    int intValue = value.R | value.G << 8 | value.B << 16;
                    m_Parameter.IntValue = intValue;
                }
                else
                {
                    base.Value = value;
                }
            }
        }

        /// <summary>
        /// Color.Yellow is the base option's start value, which is used only when the parameter is
        /// null.
        /// </summary>
        public FTParameterIntAsColorOption(string ident, FTParameters.FTParameterInt parameter)
            : base(ident, Color.Yellow)
        {
            m_Parameter = parameter;
        }

        public FTParameterIntAsColorOption(string ident, FTParameters.FTParameterInt parameter, FTComponent parentComponent)
            : this(ident, parameter)
        {
            ParentComponent = parentComponent;
        }

        protected FTParameterIntAsColorOption(FTParameterIntAsColorOption copy)
            :base(copy)
        {
            this.m_Parameter = copy.m_Parameter;
            this.ParentComponent = copy.ParentComponent;
        }

        public override IOption CreateCopy()
        {
            return new FTParameterIntAsColorOption(this);
        }

        public bool DetermineVisibility(DisplayClasses visibleDisplayClasses)
        {
            return FTParameterOptionCommonBehaviour.DetermineVisibility(this, visibleDisplayClasses);
        }

        /// <summary>
        /// If the common behaviour reports that it handled the text, its result is returned;
        /// otherwise the base option parses it.
        /// </summary>
        public override bool SetNewValue(string theNewValue)
        {
            bool result;
            if (FTParameterOptionCommonBehaviour.SetNewValue(this, theNewValue, out result))
            {
                return result;
            }

            return base.SetNewValue(theNewValue);
        }

        /// <summary>
        /// A non-empty base value wins; after that the common behaviour is asked. An exception or
        /// no answer gives an empty string.
        /// </summary>
        public override string GetValue(string detail)
        {
            try
            { 
                string retVal = base.GetValue(detail);
                if (!String.IsNullOrEmpty(retVal))
                    return retVal;
            
                string commonBehaviourValue;
                if (FTParameterOptionCommonBehaviour.GetValue(this, detail, out commonBehaviourValue))
                {
                    return commonBehaviourValue;
                }
            }
            catch (Exception)
            {
            }

            return String.Empty;
        }

        /// <summary>
        /// With a parameter present only the parameter is reset, and the base value stays as it is.
        /// </summary>
        public override void Reset()
        {
            if (m_Parameter != null)
            {
                m_Parameter.Reset();
            }
            else
            {
                base.Reset();
            }
        }

        public override string GetOptionType()
        {
            return OptionType;
        }
    }
}
