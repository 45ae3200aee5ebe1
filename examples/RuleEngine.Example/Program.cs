/*
 * Runs one SMS order through the rule host: it prints the message of a count-limit rule, then a
 * charge computed from the order's table.
 */
using System;
using System.Collections.Generic;
using BRARORIA.DBModule.ViewModel;
using BRARORIA.RuleEngine.Core;

namespace RuleEngine.Example
{
    /// <summary>
    /// 短信订单：发送条数
    /// </summary>
    public class SmsOrder : DataTableBaseEntity
    {
        public double Count { get; set; }
    }

    public class Program
    {
        public static void Main(string[] args)
        {
            RoleRuntimeHost.Initialize();
            // Count is the first argument or 50, and TableName sms is the name the CalData
            // expression uses for this order.
            SmsOrder order = new SmsOrder { TableName = "sms", Count = args.Length > 0 ? double.Parse(args[0]) : 50 };
            Console.WriteLine(RoleRuntimeHost.CheckData(order, "if (entity.Count > 100) return 'too many messages'; else return 'ok';"));
            Console.WriteLine(RoleRuntimeHost.CalData(new List<DataTableBaseEntity> { order }, "sms.Count * 0.05", "Count"));
        }
    }
}
