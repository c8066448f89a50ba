using System.Collections;

namespace SignalActiveX
{
	/// <summary>
	/// Represent Xref enteries i.e object,generation number offset :PDF refrence
	/// </summary>
	internal class XrefEnteries
	{
		//Constructor, initializes the array
		internal XrefEnteries()
		{
			// offsetArray is static, so each new instance replaces the shared list and drops any
			// offsets already collected.
			offsetArray = new ArrayList();
		}
		//To create a list Iof offset
		internal static ArrayList offsetArray;
	
	}

}
