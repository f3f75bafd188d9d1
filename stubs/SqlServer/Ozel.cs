// Stand-in for SQL Server (part of stubs/SqlServer): SQL Server's own commands that SQLite lacks,
// answered from the SQLite data as far as the library's callers need them.
using System;
using System.Collections.Generic;

namespace SqlServerStandIn
{
    sealed partial class Oturum
    {
        // T-SQL session settings (SET …) are accepted and change nothing here.
        bool OzelDeyim(string sql, Dictionary<string, object> parametreler, Tds yanit, int token, ushort devam)
        {
            if (sql.StartsWith("SET ", StringComparison.OrdinalIgnoreCase))
            {
                yanit.Done(token, devam, 0, 0);
                return true;
            }
            return false;
        }

        Tds TopluYukle(Mesaj m)
        {
            return new Tds().Hata(50000, "Bulk load is not kept by this stand-in.").Done(0xFD, Tds.DoneError, 0, 0);
        }
    }
}
