/*
 * Pairs a description with an integer value, both set by the constructor and writable.
 */
namespace FluidSIMUserControls
{
    internal class OutputCombination
    {
        public string Description { get; set; }
        public int Value { get; set; }
        public OutputCombination(string des, int val)
        {
            this.Description = des;
            this.Value = val;
        }
    }
}
