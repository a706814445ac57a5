/*
 * Unit-tests the static text checks and the phone-number input validator directly, with no scene
 * or game loop involved.
 */
using TMPro;
using Xunit;

public class RulesTests
{
    /// <summary>
    /// Usernames must be non-empty, lower-case letters and digits only. An email needs an @ and a
    /// dotted domain. WordsCheck rejects "theadmin".
    /// </summary>
    [Fact]
    public void WordCheck_AcceptsLowerCaseLettersAndDigitsAndPlainMail()
    {
        Assert.True(WordCheck.UsernameCheck("bob42"));
        Assert.False(WordCheck.UsernameCheck("Bob"));
        Assert.False(WordCheck.UsernameCheck("bob 42"));
        Assert.False(WordCheck.UsernameCheck(""));
        Assert.True(WordCheck.PasswordCheck("pass1"));
        Assert.False(WordCheck.PasswordCheck("pa$$"));
        Assert.True(WordCheck.EmailCheck("bob@mail.example"));
        Assert.False(WordCheck.EmailCheck("bob.mail.example"));
        Assert.False(WordCheck.EmailCheck("bob@mail"));
        Assert.True(WordCheck.WordsCheck("bob"));
        Assert.False(WordCheck.WordsCheck("theadmin"));
    }

    /// <summary>
    /// Each accepted digit is returned and the text is reformatted as it grows. A letter returns
    /// char 0 and leaves the text unchanged.
    /// </summary>
    [Fact]
    public void PhoneNumberValidator_FormatsTypedDigitsAndRefusesLetters()
    {
        var validator = new TMP_PhoneNumberValidator();
        string text = "";
        int pos = 0;
        foreach (char digit in "5551234567")
            Assert.Equal(digit, validator.Validate(ref text, ref pos, digit));
        Assert.Equal("(555) 123-4567", text);
        Assert.Equal((char)0, validator.Validate(ref text, ref pos, 'a'));
        Assert.Equal("(555) 123-4567", text);
    }
}
