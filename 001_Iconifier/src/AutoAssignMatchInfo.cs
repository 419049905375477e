/*
 * Immutable record of one candidate match: a name, its relevancy score and whether it is flagged
 * perfect.
 */
namespace Iconifier
{
	public class AutoAssignMatchInfo
	{
		public string Name
		{
			get;
			private set;
		}

		public int Relevancy
		{
			get;
			private set;
		}

		public bool Perfect
		{
			get;
			private set;
		}

		public AutoAssignMatchInfo(string fileName, int relevancy, bool perfect)
		{
			Name = fileName;
			Relevancy = relevancy;
			Perfect = perfect;
		}
	}
}
