using System;
using System.Globalization;
using System.Threading;

namespace GALRIVAN.Commons.Tests
{
    // The library's parsers follow the current culture; every test class runs under the
    // invariant one so that "1.5" and "1,500" read the same on every machine.
    public abstract class CultureFixed
    {
        protected CultureFixed()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        // Under Mono's test host, once System.Web has been used the settings are no longer read
        // from the tests' App.config, so what uses System.Web runs in an application domain of
        // its own, under the same configuration.
        protected static void InOwnDomain(CrossAppDomainDelegate test)
        {
            AppDomain domain = AppDomain.CreateDomain("System.Web", null, AppDomain.CurrentDomain.SetupInformation);
            try
            {
                domain.DoCallBack(test);
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }
    }
}
