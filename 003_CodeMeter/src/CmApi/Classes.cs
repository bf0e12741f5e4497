/*
 * Groups licenses returned by the service for display and for the later activation steps.
 * AggregatedLicenses bundles licenses that share one reference license: it copies the reference's
 * name, item id and container, and resolves its container type ids into a local array. It then
 * collects each added license's ticket id, license id and activation date in parallel lists, while
 * its status flags and container type queries read only the reference license or that array.
 * AggregatedTickets holds public lists of such groups sorted by state, plus unknown ticket
 * numbers, and can pair a replacement group with the group it must deactivate first.
 */
using System;
using EvsaZa;
using System.Collections.Generic;
using System.Linq;

namespace CmApi
{
    /// <summary>
    /// A class grouping licenses that share the same data
    /// </summary>
    public class AggregatedLicenses
    {
        public readonly string name;
        public readonly string itemId;
        /// <summary>
        /// Holds only the container types listed by the reference license, in the order of its
        /// cmcontainertypeids. The index arguments of the methods below refer to this array.
        /// </summary>
        public readonly JsonCmContainerType[] containerTypes;
        public readonly JsonLicense referenceLicense;
        public readonly string container;
        public readonly List<TicketIdAndLicenseId> ticketIdAndLicenseIdList;
        /// <summary>
        /// Kept index-aligned with ticketIdAndLicenseIdList. Each license appends exactly one entry
        /// to both lists, with null when the license has no activation date.
        /// </summary>
        public readonly List<DateTime?> activationDates;

        /// <summary>
        /// Number of licenses in the group, counting the reference license.
        /// </summary>
        public int LicenseCount
        {
            get
            {
                return ticketIdAndLicenseIdList.Count;
            }
        }

        public int NumOfContainerTypes
        {
            get
            {
                return containerTypes.Length;
            }
        }

        public uint GetFirmCode(int containerTypeIndex)
        {
            return containerTypes[containerTypeIndex].firmcode;
        }

        public string GetCmActId(int containerTypeIndex)
        {
            return containerTypes[containerTypeIndex].cmactid;
        }

        /// <summary>
        /// These flags all come from the reference license alone, so licenses added later through
        /// AddLicense never change them.
        /// </summary>
        public bool NotActivated
        {
            get { return referenceLicense.ActionActivate; }
        }

        public bool NotConfirmed
        {
            get { return referenceLicense.ActionConfirm; }
        }

        public bool CanBeDeactivated
        {
            get { return referenceLicense.ActionDeactivate; }
        }

        public bool IsReplacementLicense
        {
            get { return referenceLicense.ActionReplace; }
        }

        public bool CanBeReactivated
        {
            get { return referenceLicense.ActionReactivate; }
        }

        public bool IsCmAct(int containerTypeIndex)
        {
            return (containerTypes[containerTypeIndex].getCmContainerType() == JsonCmContainerType.CmContainerType.CmActLicense);
        }

        public bool IsCmDongle(int containerTypeIndex)
        {
            return (containerTypes[containerTypeIndex].getCmContainerType() == JsonCmContainerType.CmContainerType.CmDongle);
        }

        /// <summary>
        /// Returns the index of the first CmAct container type, or -1 when there is none.
        /// </summary>
        public int GetCmActContainerIndex()
        {
            for (int i = 0; i < NumOfContainerTypes; i++)
            {
                if (IsCmAct(i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Same search as GetCmActContainerIndex, and it also returns the first matching index or
        /// -1, not a bool.
        /// </summary>
        public int HasCmActContainerType()
        {
            for (int i = 0; i < NumOfContainerTypes; i++)
            {
                if (IsCmAct(i))
                {
                    return i;
                }
            }
            return -1;
        }

        public int HasCmDongleContainerType()
        {
            for (int i = 0; i < NumOfContainerTypes; i++)
            {
                if (IsCmDongle(i))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Returns the first index whose firm code is one of the two listed values and whose type
        /// is a dongle. A matching firm code on a non-dongle entry is skipped, and -1 means no
        /// match.
        /// </summary>
        public int GetFirstContainerTypeIndexWithOldEvviVanDongleFirmCode()
        {
            for (int i = 0; i < NumOfContainerTypes; i++)
            {
                uint firmCode = GetFirmCode(i);
                if (firmCode == 0x18C42 || firmCode == 0x18B16)
                {
                    if (IsCmDongle(i))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        public AggregatedLicenses(string ticketId, JsonLicense referenceLicense, JsonCmContainerType[] containerTypes)
        {
            name = referenceLicense.name;
            itemId = referenceLicense.itemid;
            container = referenceLicense.cmcontainer;
            ticketIdAndLicenseIdList = new List<TicketIdAndLicenseId>();
            activationDates = new List<DateTime?>();
            ticketIdAndLicenseIdList.Add(new TicketIdAndLicenseId(ticketId, referenceLicense.id));
            // Activation dates are optional. A present value is converted with
            // Tools.convertUnixTimeToLocalDateTime; a missing one is stored as null.
            activationDates.Add(referenceLicense.activationdate != null ? Tools.convertUnixTimeToLocalDateTime((uint)referenceLicense.activationdate) : (DateTime?)null);
            // need to copy required containertypes to a local list
            this.containerTypes = new JsonCmContainerType[referenceLicense.cmcontainertypeids.Length];
            // Each id in cmcontainertypeids is used as an index into the passed containerTypes
            // array, so ids [2, 0] pick entries 2 and 0 in that order. An id beyond the array's
            // end throws IndexOutOfRangeException.
            for (int i = 0; i < referenceLicense.cmcontainertypeids.Length; i++)
            {
                this.containerTypes[i] = containerTypes[referenceLicense.cmcontainertypeids[i]];
            }
            this.referenceLicense = referenceLicense;
        }

        /// <summary>
        /// Adds a license without checking that it matches the reference license; only its ids and
        /// activation date are kept.
        /// </summary>
        public void AddLicense(string ticketId, JsonLicense lic)
        {
            ticketIdAndLicenseIdList.Add(new TicketIdAndLicenseId(ticketId, lic.id));
            activationDates.Add(lic.activationdate != null ? Tools.convertUnixTimeToLocalDateTime((uint)lic.activationdate) : (DateTime?)null);
        }

        public override String ToString()
        {
            return name;
        }

        public class TicketIdAndLicenseId
        {
            public readonly string ticketId;
            public readonly uint licenseId;

            public TicketIdAndLicenseId(string ticketId, uint licenseId)
            {
                this.ticketId = ticketId;
                this.licenseId = licenseId;
            }
        }
    }

    /// <summary>
    /// A class that implements the aggregation of the information for a set of Teldevel
    /// orders. This allows for creating a shared update per containerType present in
    /// the Teldevel order set.
    /// </summary>
    public class AggregatedTickets
    {
        /// <summary>
        /// Groups sorted by state. The lists are readonly references, but their contents are
        /// mutable, and this class never adds to them itself.
        /// </summary>
        public readonly List<AggregatedLicenses> nonActivatedLicenses = new List<AggregatedLicenses>();
        public readonly List<AggregatedLicenses> activatedButNotConfirmedLicenses = new List<AggregatedLicenses>();
        public readonly List<AggregatedLicenses> activatedLicenses = new List<AggregatedLicenses>();
        public readonly List<AggregatedLicenses> replacementLicenses = new List<AggregatedLicenses>();
        public readonly List<AggregatedLicenses> deactivateBeforeReplacementLicenses = new List<AggregatedLicenses>();
        public readonly List<AggregatedLicenses> activatedAndCanBeReactivatedLicenses = new List<AggregatedLicenses>();
        public readonly List<string> unknownTickets = new List<string>();
        public readonly Dictionary<string, string> hostOfContainer = new Dictionary<string, string>();

        public AggregatedTickets()
        {
        }

        public void AddUnknownTicket(String ticketNo)
        {
            unknownTickets.Add(ticketNo);
        }

        /// <summary>
        /// Two licenses have the same container types when both id arrays exist, have equal length
        /// and every id of the first occurs in the second. Order is ignored, so [1, 2] matches [2,
        /// 1]; with repeats, [1, 1, 2] matches [1, 2, 2] too.
        /// </summary>
        private static bool SameContainerTypesP(JsonLicense lic1, JsonLicense lic2)
        {
            uint[] a1 = lic1.cmcontainertypeids;
            uint[] a2 = lic2.cmcontainertypeids;
            if ((a1 == null) || (a2 == null))
            {
                return false;
            }
            if (a1.Length != a2.Length)
            {
                return false;
            }
            foreach (uint i in a1)
            {
                if (!a2.Contains(i))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first queued group that meets three conditions: it is on the same container,
        /// its reference license is the one the replacement replaces, and its container types
        /// differ from the replacement's. A group with a missing type array counts as different and
        /// can match; the result is null when none qualifies.
        /// </summary>
        public AggregatedLicenses FindLicenseToDeactivateBeforeReplacement(
            AggregatedLicenses replacementLicenses)
        {
            foreach (AggregatedLicenses al in deactivateBeforeReplacementLicenses)
            {
                if ((al.referenceLicense.cmcontainer ==
                     replacementLicenses.referenceLicense.cmcontainer) &&
                    (al.referenceLicense.id ==
                     replacementLicenses.referenceLicense.replacedlicenseid) && 
                    !SameContainerTypesP(
                         al.referenceLicense, replacementLicenses.referenceLicense))
                {
                    return al;
                }
            }
            return null;
        }
    }
}
