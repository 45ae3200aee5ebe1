/*
 * Holds the entity bases handed to the rule host, a helper that creates an instance of a named
 * type from an assembly loaded by name, and two empty classes.
 */
using System.Reflection;

namespace BRARORIA.DBModule
{
    /// <summary>
    /// 实体基类，规则检查的实体由它派生
    /// </summary>
    public class BaseEntity
    {
    }
}

namespace BRARORIA.DBModule.ViewModel
{
    /// <summary>
    /// 数据表实体，CalData 按表名取用
    /// </summary>
    public class DataTableBaseEntity : BaseEntity
    {
        public string TableName { get; set; }
    }
}

namespace BRARORIA.Common
{
    public class Reflection
    {
        /// <summary>
        /// 按程序集名加载程序集并创建类型实例
        /// </summary>
        public static object CreateInstance(string typeName, string assemblyName)
        {
            // CreateInstance gives null for an unknown type name, and Assembly.Load throws if the
            // assembly cannot be found.
            return Assembly.Load(assemblyName).CreateInstance(typeName);
        }
    }
}

namespace BRARORIA.Common.Extend
{
    public class DataCheck
    {
    }
}

namespace BRARORIA.DAL.DBExtend
{
    public class DbSql
    {
    }
}
