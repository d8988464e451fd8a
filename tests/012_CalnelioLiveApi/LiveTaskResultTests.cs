/*
 * Pins down LiveTaskResult: which codes and constructors count as successful, how the typed result
 * shares BusinessData with the base class, and what ToLiveTaskResult carries over. It also checks
 * which interaction enum members are equal and how they print.
 */
using Calnelio.Live.Api;

namespace Tests.LiveApi;

public class LiveTaskResultTests
{
    [Fact]
    public void EverySpellingOfSuccessIsSuccessfulAndFailuresAreNot()
    {
        // None counts as successful along with the three success codes.
        foreach (var code in new[] { LiveTaskResultCode.Success, LiveTaskResultCode.Succeed, LiveTaskResultCode.Successful, LiveTaskResultCode.None })
        {
            Assert.True(new LiveTaskResult(code).IsSuccessful, code.ToString());
        }
        Assert.True(new LiveTaskResult(true).IsSuccessful);
        Assert.False(new LiveTaskResult(false).IsSuccessful);
        Assert.False(new LiveTaskResult(LiveTaskResultCode.BusinessFailed, "x").IsSuccessful);
        // A business answer and a failed request must reach the page as different codes.
        Assert.NotEqual(LiveTaskResultCode.BusinessFailed, LiveTaskResultCode.RequestFailed);
    }

    [Fact]
    public void TypedBusinessDataSharesTheBaseSlotAndIgnoresOtherTypes()
    {
        var result = new LiveTaskResult<EnvironmentDeployedStatusData>(LiveTaskResultCode.Success);
        ((LiveTaskResult)result).BusinessData = "not the typed data";
        Assert.Null(result.BusinessData);

        var data = new EnvironmentDeployedStatusData();
        result.BusinessData = data;
        Assert.Same(data, ((LiveTaskResult)result).BusinessData);

        // Converting keeps the result code and turns a null message into an empty string. The
        // business data is not carried across, even when it is of the target type.
        var converted = new LiveTaskResult(LiveTaskResultCode.TimeOut, null) { BusinessData = data }
            .ToLiveTaskResult<EnvironmentDeployedStatusData>();
        Assert.Equal((LiveTaskResultCode.TimeOut, ""), (converted.ResultCode, converted.Message));
        Assert.Null(converted.BusinessData);
    }

    [Fact]
    public void UserTypesOfTheOtherVersionKeepTheNamesSentToThePage()
    {
        // 013 sends UserType.ToString() to the page and 005 compares it with "Teacher".
        Assert.Equal(InteractionUserType.Teacher, InteractionUserType.Anchor);
        // Anchor and Teacher share one value, so ToString gives Teacher, and TeacherAssistender
        // prints as Assistant.
        Assert.Equal("Teacher", InteractionUserType.Anchor.ToString());
        Assert.Equal("Assistant", InteractionUserType.TeacherAssistender.ToString());
        // A window starts Closed, and only Normal windows are laid out.
        Assert.Equal(InteractionWindowState.Normal, InteractionWindowState.Closed);
    }
}
