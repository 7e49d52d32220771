/*
 * Holds a voucher's id, name and cost-centre string; ToString returns Name for display.
 */
namespace EVSAVEL
{
    public class voucherdata
    {
        public long Id { get; set; }

        public string Name { get; set; }
        public string PrimaryCCIDS { get; set; }
        public override string ToString()
        {
            return Name;
        }
    }
}
