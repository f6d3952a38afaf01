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
            var codes = Codes().Where(f => f.Name.StartsWith("Web_")).ToList();
            Assert.NotEmpty(codes);
            Assert.All(codes, f => Assert.Matches("^[0-9]{15}$", (string)f.GetValue(null)));
        }

        /// <summary>
        /// The code is all that is reported, so two controls sharing one could not be told apart.
        /// </summary>
        [Fact]
        public void NoTwoControlsShareACode()
        {
            Assert.Empty(Codes().GroupBy(f => (string)f.GetValue(null)).Where(g => g.Count() > 1).Select(g => g.Key));
        }

        static FieldInfo[] Codes()
        {
            return typeof(ClientButtonType).GetNestedTypes().Concat(new[] { typeof(ClientButtonType) })
                .SelectMany(t => t.GetFields(BindingFlags.Public | BindingFlags.Static)).ToArray();
        }
    }
}
