/*
 * Base for typed property values: stores a value of type T, the positive object IDs it came from
 * and a property name, and builds textual content info from them. Subclasses supply copying, text
 * conversion and dispatch to criteria. The copy constructor calls the subclass's CreateCopyOf for
 * the value while sharing the ID array reference.
 */
using System;
using System.Collections.Generic;
using ValdeVan.Common;


namespace ValdeVan.FluidTools.FlexList.Base
{
	internal abstract class GenericPropertyValue<T>: IPropertyValue
    {
        private long[] _ftObjectIDs;

        public T Value
        {
            get;
            set;
        }

        /// <summary>
        /// Never returns null: an unset field reads as a fresh empty array, which the Length tests
        /// below rely on.
        /// </summary>
        public long[] ObjectIDs
        {
            get
            {
                if (_ftObjectIDs != null)
                {
                    return _ftObjectIDs;
                }
                return new long[0];
            }
            set
            {
                _ftObjectIDs = value;
            }
        }

        public string PropertyName
        {
            get;
            set;
        }

        public GenericPropertyValue(T value, long ftObjectID, string propertyName)
        {
            this.Value = value;
            // Only IDs greater than zero are kept; an ID of 0 or less leaves ObjectIDs empty.
            if(0 < ftObjectID)
            {
                this.ObjectIDs = new long[] { ftObjectID};
            }
            this.PropertyName = propertyName;

        }
        public GenericPropertyValue(T value, long[] ftObjectIDs, string propertyName)
        {
            this.Value = value;
            if (ftObjectIDs != null)
            {
                // Drops IDs of 0 or less but keeps duplicates and order, e.g. {0, 5, -1, 5}
                // becomes {5, 5}. If nothing remains, the field stays unset.
                List<long> filtered = new List<long>(ftObjectIDs.Length);
                foreach (long value2 in ftObjectIDs)
                {
                    if (0 < value2)
                    {
                        filtered.Add(value2);
                    }
                }
                if (filtered.Count > 0)
                {
                    this.ObjectIDs = filtered.ToArray();
                }
            }
            this.PropertyName = propertyName;
        }

        protected GenericPropertyValue(GenericPropertyValue<T> copy)
        {
            this.Value = CreateCopyOf(copy.Value);
            // Assigns the source's array instance, so both objects share it; an unset source
            // yields an empty array through the getter.
            ObjectIDs = copy.ObjectIDs;
            PropertyName = copy.PropertyName;
        }
        public abstract IPropertyValue CreateCopy();

        protected abstract T CreateCopyOf(T value);

        public abstract string GetValue();

        /// <summary>
        /// The text shown for the value, the same as GetValue.
        /// </summary>
        public virtual string GetDisplayValue()
        {
            return GetValue();
        }

        public virtual string CreateContentInfo(IContentTranslator translator)
        {
            try
            {
                // With IDs, the info is an ID reference plus the property name: IDs {12} and name
                // "Length" give "O12.Length". Without IDs, it is the value text, translated when a
                // translator is given. Exceptions yield null.
                if (this.ObjectIDs.Length > 0)
                {
                    return string.Format("{0}{1}{2}", this.GetFluidToolsObjectIdInfo(), (string.IsNullOrEmpty(this.PropertyName) ? "" : "."), this.PropertyName);
                }
                else
                {
                    if (null != translator)
                    {
                        return translator.Translate(this.GetValue());
                    }
                    return this.GetValue();
                }
            }
			catch (Exception)
			{
			}
            return null;
        }


        public string CreateString()
        {
            return GetFluidToolsObjectIdInfo();
        }

        public string GetFluidToolsObjectIdInfo()
        {
            if (this.ObjectIDs.Length == 0)
            {
                return string.Empty;
            }
            if (this.ObjectIDs.Length == 1)
            {
                return string.Format("O{0}", this.ObjectIDs[0]);
            }
            else
            {
                // Several IDs are bracketed and separated by ";O", e.g. {12, 15} gives
                // "[O12;O15]".
                return "[O" + string.Join(";O", Array.ConvertAll(this.ObjectIDs, item => item.ToString())) + "]";
            }

        }

		public abstract bool MeetsCriteria(FlexListFilterCriterion flexListFilterCriterion);
	}
}
