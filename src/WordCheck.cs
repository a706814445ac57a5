/*
 * These checks validate account input. Usernames and passwords must be non-null and made only of
 * lowercase ASCII letters and digits, and an email needs exactly one @ followed later by a dot,
 * with no spaces.
 */
using System.Text.RegularExpressions;

public static class WordCheck
{
    static readonly string[] bannedWords = { "admin", "moderator", "fuck", "shit", "bitch", "nazi" };

    public static bool UsernameCheck(string username)
    {
        return username != null && Regex.IsMatch(username, "^[a-z0-9]+$");
    }

    public static bool PasswordCheck(string password)
    {
        return password != null && Regex.IsMatch(password, "^[a-z0-9]+$");
    }

    public static bool EmailCheck(string mail)
    {
        return mail != null && Regex.IsMatch(mail, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
    }

    public static bool WordsCheck(string username)
    {
        foreach (string word in bannedWords)
        {
            // The check matches substrings after lowering case, so "Badminton" is rejected for
            // containing "admin". A null name throws here.
            if (username.ToLowerInvariant().Contains(word))
            {
                return false;
            }
        }
        return true;
    }
}
