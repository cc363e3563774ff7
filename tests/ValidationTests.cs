/*
 * Checks the validators alone and inside a ValidationChain: the form of an e-mail address, that
 * each validator takes exactly one value, and that a chain stops at its first failure.
 */
using System;
using System.Collections.Generic;
using WelroNia.Core.Validation;
using Xunit;

namespace WelroNia.Tests
{
    public class ValidationTests
    {
        [Theory]
        [InlineData("ann@example.com", true)]
        [InlineData("ann.example.com", false)]
        [InlineData("ann@example", false)]
        [InlineData("", false)]
        public void EmailValidatorChecksTheAddressForm(string mail, bool valid)
        {
            Assert.Equal(valid, new EmailValidator().Validate(mail));
        }

        [Fact]
        public void ValidatorsRefuseAnythingButOneValue()
        {
            // Whitespace only counts as empty, so this fails.
            Assert.False(new EmptyStringValidator().Validate(" \t"));
            // A single null and two strings both throw, rather than returning false.
            Assert.Throws<ArgumentException>(() => new EmptyStringValidator().Validate(new object[] { null }));
            Assert.Throws<ArgumentException>(() => new EmailValidator().Validate("a@b.cd", "e@f.gh"));
        }

        [Fact]
        public void TheFirstFailureStopsTheChainAndReportsItsError()
        {
            var ran = new List<string>();
            var empty = new EmptyStringValidator { Error = "empty" };
            var mail = new EmailValidator { Error = "mail" };
            var chain = new ValidationChain(new Dictionary<IValidator, Func<IValidator, bool>>
            {
                { empty, v => { ran.Add("empty"); return v.Validate(""); } },
                { mail, v => { ran.Add("mail"); return v.Validate("x"); } }
            });

            // The empty check fails on "", so the mail check's function never runs, and the
            // chain's Error is the Error of the validator that failed.
            Assert.False(chain.Validate());
            Assert.Equal("empty", chain.Error);
            Assert.Equal(new[] { "empty" }, ran);
        }
    }
}
