/*
 * Checks RoleRuntimeHost on Account entities: CheckData returns the rule's own result, a page
 * reaches the script only when not null, CalData binds each entity by its TableName, and RunCode
 * runs bare code or a rule on an entity and throws without arguments.
 */
using System;
using System.Collections.Generic;
using BRARORIA.DBModule.ViewModel;
using BRARORIA.RuleEngine.Core;
using Xunit;

namespace RuleEngine.Tests
{
    public class Account : DataTableBaseEntity
    {
        public double Balance { get; set; }
    }

    public class RoleRuntimeHostTests
    {
        /// <summary>
        /// The rule returns at top level, and the expected results show the host accepts that.
        /// </summary>
        private const string Rule = "if (entity.Balance < 0) return '余额不足'; else return 'ok';";

        [Fact]
        public void CheckDataReturnsTheRuleMessage()
        {
            Assert.Equal("ok", RoleRuntimeHost.CheckData(new Account { Balance = 5 }, Rule));
            Assert.Equal("余额不足", RoleRuntimeHost.CheckData(new Account { Balance = -1 }, Rule));
        }

        [Fact]
        public void CheckDataWithPageSeesThePageOnlyWhenGiven()
        {
            Assert.Equal("home:5", RoleRuntimeHost.CheckData(new Account { Balance = 5 }, "page + ':' + entity.Balance", "home"));
            // A null page leaves page undeclared, since typeof null would give object rather than
            // undefined.
            Assert.Equal("undefined", RoleRuntimeHost.CheckData(new Account(), "typeof page", null));
        }

        [Fact]
        public void CalDataNamesEachTableByTableName()
        {
            List<DataTableBaseEntity> tables = new List<DataTableBaseEntity> { new Account { TableName = "a", Balance = 2 }, new Account { TableName = "b", Balance = 3 } };
            // Balances 2 and 3 give 6 here and 3 below, because script numbers come back as
            // double.
            Assert.Equal(6d, RoleRuntimeHost.CalData(tables, "a.Balance * b.Balance", "Balance"));
            Assert.Equal(3d, RoleRuntimeHost.CalData(tables, "if (a.Balance > b.Balance) return a.Balance; else return b.Balance;", "Balance"));
        }

        [Fact]
        public void RunCodeFollowsItsArguments()
        {
            // Assert.Throws needs exactly System.Exception, so a subclass would fail this test.
            Assert.Throws<Exception>(() => RoleRuntimeHost.RunCode());
            Assert.Equal(3d, RoleRuntimeHost.RunCode("1 + 2"));
            Assert.Equal("余额不足", RoleRuntimeHost.RunCode(new Account { Balance = -1 }, Rule));
            Assert.Equal("", RoleRuntimeHost.RunCode("entity", Rule));
        }
    }
}
