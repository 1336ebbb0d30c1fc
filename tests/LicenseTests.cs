/*
 * Exercises the licence checker against the current user's registry, the message boxes it shows,
 * and a local server that refuses requests. The trial registry key is deleted before and after
 * each test, so a trial start stored by one test does not leak into the next. MessageBoxes.Answer
 * clicks the boxes and returns each caption and text for comparison.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommonFiles;
using Microsoft.Win32;
using VMCommon;
using VWChecker;
using VWHelper;
using Xunit;

public class LicenseTests : IDisposable
{
    const string Separator = "device_id_licensekey_separator";
    const string Activation = "Contoso License Activation";
    const string Purchase = " | You Application Plan Expired, Would like to upgrade now?";
    /// <summary>
    /// This is the product's registry name; the name-mapping test expects
    /// RvtFBX_Checker_for_Revit_2019.
    /// </summary>
    static readonly string TrialName = productNameForReg.getstring("RvtFBX_Checker-Revit_2019");
    readonly VWLicense license = VWLicense.License("RvtFBX_Checker", "Revit_2019");

    public LicenseTests()
    {
        // The false argument means no exception is thrown when the key is absent, as on a first
        // run.
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Contoso\" + TrialName, false);
    }

    public void Dispose()
    {
        Registry.CurrentUser.DeleteSubKeyTree(@"Software\Contoso\" + TrialName, false);
    }

    [Fact]
    public void FirstRunStartsAFifteenDayTrial()
    {
        bool signed = false;
        Assert.Empty(MessageBoxes.Answer(() => signed = license.checkProductLicense()));

        Assert.True(signed);
        Assert.Equal(VWLicense.licenseType.Trial, license.LicenseType);
        Assert.Equal(15, license.No_of_days_left);
        Assert.NotNull(new RegistryStore().sVvjbJ4hB(TrialName));
    }

    [Theory]
    [InlineData(5, true, 10)]
    [InlineData(12, true, 3, Activation + " | License is about to expire in 3 days", Purchase)]
    [InlineData(20, false, 0, Activation + " | Trial License has expired", Purchase)]
    public void LaterRunsCountDaysFromTheStoredStart(int daysAgo, bool signed, int daysLeft, params string[] messages)
    {
        // The trial record is the start time, the separator and the trial length. Worked cases: a
        // start 12 days ago with 15 days leaves 3, which shows the warning box; a start 20 days
        // ago leaves 0 and is refused.
        string start = DateTime.Now.AddDays(-daysAgo) + Separator + 15;
        new RegistryStore().VTLqHKVy2(TrialName, VMStringCipher.Encrypt(start, Separator));

        // Starts as the opposite of the expected value, so the assertion fails if the check never
        // assigns it.
        bool result = !signed;
        Assert.Equal(messages, MessageBoxes.Answer(() => result = license.checkProductLicense(), "OK", "No"));

        Assert.Equal(signed, result);
        Assert.Equal(signed, license.IsLicense());
        Assert.Equal(daysLeft, license.No_of_days_left);
    }

    [Fact]
    public void DeviceIdMatchesOnlyThisMachine()
    {
        Assert.True(license.ValidateDeviceId(VMDeviceId.getDeviceId("device_id_key")));
        // A device id with the same layout and key but built for another machine must be rejected.
        string other = string.Join("DEVICE_KEY_PLACEHOLDER", "00AA00AA00AA", "other-host", "other-user");
        Assert.False(license.ValidateDeviceId(VMStringCipher.Encrypt(other, "DEVICE_KEY_PLACEHOLDER")));
    }

    [Theory]
    [InlineData("Inventor", "Inventor")]
    [InlineData("RvtFBX_Checker-Revit_2019", "RvtFBX_Checker_for_Revit_2019")]
    [InlineData("Unknown", "Contoso_Plugins")]
    public void ProductNamesMapToRegistryNames(string productName, string registryName)
    {
        Assert.Equal(registryName, productNameForReg.getstring(productName));
    }

    [Fact]
    public void ActivationRefusedByTheServerFails()
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        // Port 0 lets the OS pick a free port. The thread is a background thread so it does not
        // keep the test process alive.
        new Thread(() => LicenseServer.Program.Serve(listener)) { IsBackground = true }.Start();
        IWebProxy saved = WebRequest.DefaultWebProxy;
        try
        {
            // Routes the licence web requests through the local server as a proxy. The finally
            // block restores the previous proxy.
            WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
            bool activated = true;
            Assert.Equal(new[] { "The license key is not valid. | Contoso license activation failed." },
                MessageBoxes.Answer(() => activated = license.ActivateLicense("ABCD-EFGH"), "OK"));
            Assert.False(activated);
        }
        finally
        {
            WebRequest.DefaultWebProxy = saved;
        }
    }

    [Theory]
    [InlineData("OK", 1)]
    [InlineData("Cancel", 2)]
    public void ShowValueGivesTheAnswer(string button, int expected)
    {
        int value = 0;
        MessageBoxes.Answer(() => ManagedClass.ShowValue(ref value), button);
        Assert.Equal(expected, value);
    }
}
