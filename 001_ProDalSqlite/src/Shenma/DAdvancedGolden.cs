/*
 * Appends each EAdvancedGolden value to a MySqlString with a fixed suffix, or one fixed
 * placeholder when the array is null or empty.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using Pro.DalSqlite.Common;
using Pro.BidSqlite;
using Pro.DalInterface.Shenma;
using Pro.Model.Shenma;
using Pro.Common;
using Pro.DalSqlite;
using log4net;
using System.Data.SQLite;
using UviufKfIVUDBEXZEFXN;
namespace Pro.DalSqlite.Shenma
{
	public partial class DAdvancedGolden : DParentInterface, IAdvancedGolden
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AppendValueList(EAdvancedGolden[] values, MySqlString sql)
		{
			if (values == null || values.Length == 0)
			{
				sql.Append(aQ7ewJfVJwP9FIdYFP4.Q3Wbw6D1Se(48518));
			}
			else
			{
				EAdvancedGolden[] array = values;
				for (int i = 0; i < array.Length; i++)
				{
					EAdvancedGolden eAdvancedGolden = array[i];
					// Concatenation puts each value's ToString result into the SQL text.
					sql.Append(eAdvancedGolden + aQ7ewJfVJwP9FIdYFP4.Q3Wbw6D1Se(48524));
				}
				// Runs once, only after at least one item was appended.
				sql.RemoveLast(aQ7ewJfVJwP9FIdYFP4.Q3Wbw6D1Se(48530));
			}
		}
	}
}
