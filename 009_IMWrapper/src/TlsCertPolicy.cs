using std;

namespace IMWrapper
{
    /// <summary>
    /// The first member is zero and is the default value of this enum.
    /// </summary>
    public enum TlsCertPolicy
    {
        KTlsCertPolicySecure,         // Default: tls and domain certificate verification must pass
        KTlsCertPolicyInsecureNoCheck // No domain certificate verification
    }
}
