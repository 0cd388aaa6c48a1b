/*
 * Checks the language list: each language resolves to the same instance by code and by
 * description, unknown names give null, and Validate accepts a description but rejects "FR" and
 * empty input.
 */
using System;
using Xunit;
using ZenviRex.LocalizationLibrary;

namespace ZenviRex.LocalizationLibrary.Tests
{
    public class LanguagesTests
    {
        [Fact]
        public void TheApplicationsListIsUsedAndFoundByCodeOrDescription()
        {
            foreach (Language language in new LanguagesProvider().GetAvailableLanguages())
            {
                Assert.Same((Language)language.Code, (Language)language.Description);
            }

            // Welsh is listed only because TestLanguagesProvider, installed by the module
            // initializer in EngineTest.cs, adds it.
            Assert.Contains((Language)"cy", Languages.AvailableLanguages);
            Assert.Equal("fr", ((Language)"Française").Code);
            Assert.Null((Language)"xx");
            Assert.True(Language.Validate("Cymraeg"));
            Assert.False(Language.Validate("FR"));
            Assert.Throws<ArgumentException>(() => Language.Validate(""));
        }
    }
}
