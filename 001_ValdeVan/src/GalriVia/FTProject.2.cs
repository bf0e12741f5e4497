namespace GalriVia
{
    public partial class FTProject
    {
        /// <summary>
        /// The object with the ID anywhere in the project's pages - component, connector, line or
        /// attribute - and the page holding it; null (and no page) when there is none.
        /// </summary>
        public object FindObject(long id, out FTCircuit circ)
        {
            circ = null;
            try
            {
                if (_f4377_ != null)
                {
                    foreach (FTCircuit page in _f4377_)
                    {
                        object found = page._f2fe1_(id);
                        if (found == null)
                            found = page._f15a0_(id, out FTObject owner);
                        if (found != null)
                        {
                            circ = page;
                            return found;
                        }
                    }
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>All pages of the project, at any level of its tree (_f43b0_).</summary>
        public FTCircuit[] GetFTCircuits() { return _f43b0_(); }

        /// <summary>Whether the page belongs to the project's tree (_f2e71_).</summary>
        public bool ContainsCircuit(FTCircuit circ) { return _f2e71_(circ); }
        public bool IsCircuitPartOfProject(FTCircuit circ) { return _f2e71_(circ); }

        /// <summary>The page with the ID, or null.</summary>
        public FTCircuit FindCircuitByID(long id)
        {
            foreach (FTCircuit page in _f43b0_())
            {
                if (page.ID == id)
                    return page;
            }
            return null;
        }

        /// <summary>The component, connector or line with the ID and its page; null (and no page) when there is none.</summary>
        public FTObject FindObjectByID(long id, out FTCircuit circ)
        {
            circ = null;
            foreach (FTCircuit page in _f43b0_())
            {
                FTObject found = page._f2fe1_(id);
                if (found != null)
                {
                    circ = page;
                    return found;
                }
            }
            return null;
        }

        /// <summary>The connector with the ID in any page, and its page.</summary>
        public FTConnector FindConnector(long id, out FTCircuit circ)
        {
            FTConnector con = FindObjectByID(id, out circ) as FTConnector;
            if (con == null)
                circ = null;
            return con;
        }

        public FTConnector FindConnector(long id) { return FindConnector(id, out FTCircuit circ); }
    }
}
