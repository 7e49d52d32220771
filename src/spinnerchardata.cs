/*
 * Id-name pair whose ToString returns Name, so adapters display the name.
 */
namespace EVSAVEL
{
    public class spinnerchardata
    {
        public string Id { get; set; }       
        public string Name { get; set; }

        public override string ToString()
        {
            return Name;
        }

    }
}
