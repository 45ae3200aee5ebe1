/*
 * Runs rule scripts through the ScriptNET runtime against entity objects. CheckData initializes
 * the runtime host, registers host types under short aliases usable in scripts, compiles the
 * script, binds the entity (and optionally a page) into the script context, executes it and
 * returns the result as text. CalData instead binds several data-table entities under their table
 * names and turns a numeric result into a nullable double. RunCode picks plain execution or
 * CheckData depending on how many arguments it gets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ScriptNET;
using ScriptNET.Runtime;
using BRARORIA.DBModule;
using BRARORIA.DAL;
using BRARORIA.DAL.DBExtend;
using System.Collections;
using BRARORIA.Common.Extend;
using BRARORIA.DBModule.ViewModel;
using BRARORIA.Common;

namespace BRARORIA.RuleEngine.Core
{
    public class RoleScript : Script{

        public RoleScript(){ }

        public RoleScript(IScriptContext context):base(context){ }
    };

    public class RoleRuntimeHost
    {
        #region Program.cs

        /// <summary>
        /// 规则引擎启动初始化
        /// </summary>
        public static void Initialize()
        {
            RuntimeHost.Initialize();
        }
        #endregion
        #region "excute scripts item text"
        /// <summary>
        /// 执行验证脚本
        /// </summary>
        public static String CheckData(BaseEntity entity, string script)
        {
            // Any exception from initialization is discarded, so type registration and execution
            // still go ahead.
            try
            { RoleRuntimeHost.Initialize(); }
            catch (Exception ex) { }


            RuntimeHost.AddType("baseEntity", typeof(BaseEntity));

            RuntimeHost.AddType("dtBaseEntity", typeof(DataTableBaseEntity));


            RuntimeHost.AddType("dc", typeof(DataCheck));

            // Only the runtime type of the instance created by reflection, from the named type and
            // assembly, is registered; the instance itself is not kept.
            RuntimeHost.AddType("bll", Reflection.CreateInstance("BRARORIA.BLL.Extend.BaseBussnies", "BRARORIA.BLL").GetType());

            RuntimeHost.AddType("dal", typeof(DbSql));


            Script newscript = Script.Compile(script);

            // Scripts read the entity through the variable name "entity".
            newscript.Context.SetItem("entity", entity);


            object result = newscript.Execute();

            return result.ToString();


        }


        public static String CheckData(BaseEntity entity, string script, object page)
        {
            // A null page falls back to the two-argument overload, which additionally registers
            // the "dtBaseEntity" alias that this overload does not.
            if (page == null)
            {
                return CheckData(entity, script);
            }

            try
            { RoleRuntimeHost.Initialize(); }
            catch (Exception ex) { }


            RuntimeHost.AddType("baseEntity", typeof(BaseEntity));
            RuntimeHost.AddType("dc", typeof(DataCheck));

            RuntimeHost.AddType("bll", Reflection.CreateInstance("BRARORIA.BLL.Extend.BaseBussnies", "BRARORIA.BLL").GetType());

            RuntimeHost.AddType("dal", typeof(DbSql));


            Script newscript = Script.Compile(script);
            newscript.Context.SetItem("page", page);
            newscript.Context.SetItem("entity", entity);


            object result = newscript.Execute();

            return result.ToString();


        }
        /// <summary>
        /// 单表多行预检运算
        /// </summary>
        public static double? CalData(IList<DataTableBaseEntity> list, string script, string Field)
        {
            // A script without the whole word "if" is treated as one expression and prefixed with
            // "return", e.g. "a.X + 1" becomes "return a.X + 1".
            if (!System.Text.RegularExpressions.Regex.IsMatch(script, @"\bif\b"))
            {
                script = "return " + script;
            }
            Script newscript = Script.Compile(script);
            foreach (DataTableBaseEntity dt in list)
            {
                // Each table entity is exposed under its TableName, so a script can refer to a
                // table named orders as orders.
                newscript.Context.SetItem(dt.TableName, dt);
            }
            object result = newscript.Execute();
            // An int, long, float or decimal result is widened to double and a double passes
            // through; any other result, such as a string, gives null.
            return result is int or long or float or decimal ? Convert.ToDouble(result) : result as double?;
        }
        /// <summary>
        /// 执行脚本
        /// </summary>
        /// <param name="paras">一个参数：脚本语句；两个参数：对象模型、脚本语句</param>
        public static object RunCode(params object[] paras)
        {
            switch (paras.Length)
            {
                case 0:
                    throw new Exception("没有参数，无法进行相关操作");
                case 1:
                    Script newscript = Script.Compile(paras[0].ToString());
                    return newscript.Execute();
                case 2:
                    // With two arguments the first must be a BaseEntity; otherwise an empty string
                    // is returned and the script is never compiled.
                    if (paras[0] is BaseEntity)
                    {
                        return CheckData(paras[0] as BaseEntity, paras[1].ToString());
                    }
                    else
                    {
                        return "";
                    }
                default:
                    throw new Exception("未知异常");
            }

        }
        #endregion

    }
}
