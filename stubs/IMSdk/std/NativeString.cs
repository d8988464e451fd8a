// Stand-in for the native IM/RTC SDK's C++ standard-library interop structs (a string and a uid
// vector), which its callbacks pass by pointer. The SDK cannot be had; these only let the
// declarations compile and carry no data.
namespace std
{
    /// <summary>Native string passed to the callbacks.</summary>
    public struct au
    {
    }

    /// <summary>Native vector of user ids passed to the callbacks.</summary>
    public struct ix
    {
    }
}
