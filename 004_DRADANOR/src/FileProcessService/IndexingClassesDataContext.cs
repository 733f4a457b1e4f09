/*
 * Declares an internal class holding nothing except an empty parameterless constructor.
 */
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Data.SqlClient;

namespace FileProcessService
{
    class IndexingClassesDataContext
    {
        public IndexingClassesDataContext() { }
    }
}
