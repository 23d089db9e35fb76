/*
 * Checks GlobalState.MyFormatTime, and checks that LanguageManager gives Vietnamese texts and
 * returns an unknown key unchanged.
 */
using App;
using Xunit;

public class AppTests
{
    /// <summary>
    /// 3725 s is 62 min 5 s, or 1 h 2 min 5 s with hours shown; 5.9 s shows as 00:05, so the
    /// fraction is dropped.
    /// </summary>
    [Theory]
    [InlineData(5.9f, false, "00:05")]
    [InlineData(3725f, false, "62:05")]
    [InlineData(3725f, true, "01:02:05")]
    public void Time_shows_as_zero_padded_minutes_and_seconds(float seconds, bool withHours, string shown)
    {
        Assert.Equal(shown, GlobalState.MyFormatTime(seconds, withHours));
    }

    [Fact]
    public void Texts_come_from_the_language_file_and_a_missing_key_is_itself()
    {
        Assert.Equal(Language.Vietnamese, GlobalState.UiLanguage);
        Assert.Equal("Gói VIP", LanguageManager.GetText("shopItemTextVipPack"));
        Assert.Equal("noSuchKey", LanguageManager.GetText("noSuchKey"));
    }
}
