using System;
using System.Linq;
using System.Reflection;
using EvbeZo.DataModels;
using Xunit;

namespace Tests.EvbeZo
{
    public class ClientButtonTypeTests
    {
        /// <summary>
        /// A web page's code is five groups of three digits: surface, sector, collection, group and page.
        /// </summary>
        [Fact]
        public void EveryWebPageCodeHasFifteenDigits()
        {
            var codes = typeof(ClientButtonType).GetNestedTypes().Concat(new[] { typeof(ClientButtonType) })
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static))
                .Where(f => f.Name.StartsWith("Web_")).ToList();
            Assert.NotEmpty(codes);
            Assert.All(codes, f => Assert.Matches("^[0-9]{15}$", (string)f.GetValue(null)));
        }
    }
}
