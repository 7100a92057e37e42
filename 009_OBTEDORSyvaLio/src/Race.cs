/*
 * Holds the opponent list, which Project.open and createFrom replace with what the reader loaded.
 */
using System.Collections;


namespace OBTEDOR.SyvaLio
{
	public class Race
	{
		public ArrayList Opponents = new ArrayList();

		public Race()
		{
		}
	}
}
