/*
 * Holds an id, name and order number; ToString yields Name for display.
 */
namespace EVSAVEL 
{
	class griddata
	{
		public long Id { get; set; }
		public string Name { get; set; }
		public long OrderNo { get; set; }

		public override string ToString()
		{
			return Name;
		}
	}
}
