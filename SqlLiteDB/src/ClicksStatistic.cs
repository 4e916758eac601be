using System.Data.Objects.DataClasses;

namespace SqlLiteDB
{
}
