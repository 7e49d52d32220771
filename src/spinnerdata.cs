/*
 * Holds a selectable entry whose ToString returns its Name for display.
 */
namespace EVSAVEL
{
    public class spinnerdata
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string GSTIN { get; set; }
        public override string ToString()
        {
            return Name;
        }

    }
}
