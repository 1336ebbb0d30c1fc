/*
 * Decides whether the current application and product pair may run, through one shared instance
 * that the first License(applicationName, productName) call creates. The state comes either from a
 * stored activated-license entry or from a trial record in a registry store. An activated entry is
 * decrypted and checked against this machine's three device id parts and the application and
 * product names. A trial record holds a start time and a day allowance. CheckProductLicense runs
 * IsLicense and then shows warning or expiry dialogs, and ActivateLicense sends a key with the
 * device identity to a web endpoint and stores what it returns. IsLicense sets licenseKey and
 * No_of_Days, which LicenseType and No_of_days_left report, so it must run before those are read.
 */
using System;
using System.Text;
using System.Net;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;
using VWHelper;
using VMCommon;

namespace VWChecker
{
    /// <summary>
    /// Has a private constructor, so the only way to get an instance is through the static License
    /// methods.
    /// </summary>
    public class VWLicense
    {
     
              /// <summary>
              /// Sets instance to null so that the first License(applicationName, productName) call
              /// builds the object.
              /// </summary>
              static VWLicense()
              {
                  logStringBuilder = new StringBuilder();
                  instance = null;
              }
              /// <summary>
              /// Day allowance written into a new trial record. IsLicense replaces it with the
              /// allowance read back from a stored record, and ActivateLicense replaces it with the
              /// day count from a Limited response.
              /// </summary>
              private int No_Of_Days = 15;
              /// <summary>
              /// The shown code never stores Limited in licenseKey. Limited, Full and Batch are
              /// only compared by name, for example "Limited", against a decrypted part in
              /// ActivateLicense.
              /// </summary>
              public enum licenseType { Unknown = 0, Trial = 1, Full = 2, Batch = 3, Limited=4 }
              /// <summary>
              /// Stays Unknown until IsLicense, ValidateLicenseKey or ActivateLicense sets it.
              /// LicenseType exposes it.
              /// </summary>
              private VWLicense.licenseType licenseKey = licenseType.Unknown;

              private string app_name;
              private string product_name;
              private string product_version;

              private string strApplicationProductName;
              private bool fromBatch = false;
              public static StringBuilder logStringBuilder;
              [MethodImpl(MethodImplOptions.NoInlining)]
              private VWLicense(string applicationName, string productName)
              {
                  try
                  {
                      app_name = applicationName;
                      product_name = productName;
                      // Joins the names with a hyphen, so "A" and "B" give "A-B". The registry
                      // lookups and web requests build their keys the same way.
                      strApplicationProductName = applicationName + "-" + productName;
                      product_version = (string)AppVersions.getVersion(applicationName + "-" + productName);

                      // The device id is decrypted and split into three parts and kept for
                      // ValidateDeviceId. If there are fewer parts, or any call throws, the empty
                      // catch leaves these fields unset, while the names above are already
                      // assigned.
                      string[] device_id_key = ((string)VMStringCipher.Decrypt((string)VMDeviceId.getDeviceId("device_id_key"), "DEVICE_KEY_PLACEHOLDER")).Split(new string[] { "DEVICE_KEY_PLACEHOLDER" }, StringSplitOptions.None);
                      val_device_id = device_id_key[0];
                      val_device_id_key = device_id_key[1];
                      key_device_id_key = device_id_key[2];
                      licenseKey = licenseType.Unknown;
                      fromBatch = false;
                  }
                  catch { }
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              public static VWLicense License(string applicationName, string productName)
              {
                  // Arguments passed on later calls are ignored, so a process holds a single
                  // application and product pair.
                  if (instance == null)
                      return instance = new VWLicense(applicationName, productName);
                  return instance;
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              public static VWLicense License()
              {

                  // Returns null until the two-argument overload has run. Every instance method
                  // reads its names and type through this call.
                  return instance;
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              public bool checkProductLicense()
              {
                  return CheckProductLicense();
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              public bool VerifyOnline()
              {
                  // Reports whatever type the last IsLicense or activation left, which is Unknown
                  // if neither has run.
                  licenseType libenseType = License().LicenseType;

                      try
                      {
                          // A Full license skips the network step entirely and returns true.
                          if (libenseType != licenseType.Full)
                          {
                              Ping ping = new Ping();

                              // Sends a ping with a 1000 ms timeout and a 32-byte zero buffer. If
                              // the status is not Success, no request is made and the method
                              // returns true.
                              var r = ping.Send("vendor.example", 1000, new byte[32], new PingOptions());
                              if (r.Status == IPStatus.Success)
                              {
                                  using (System.Net.WebClient c = new System.Net.WebClient())
                                  {
                                      string appProductName = License().AppliactionName + "-" + License().ProductName;
                                      string deviceKey = (string)VMStringCipher.Decrypt((string)VMDeviceId.getDeviceId("device_id_key"), "DEVICE_KEY_PLACEHOLDER");
                                      // The query puts the app-product name, the enum name of the
                                      // type (for example "Trial") and the decrypted device key
                                      // between two looked-up string parts.
                                      var responseString = c.DownloadString(LookupString(1734) + appProductName + "&val_licensekey_key=" + libenseType + LookupString(1926) + deviceKey);
                                      // Only a response equal to "success", ignoring case, gives
                                      // the dialogs and false. Any other response, or any
                                      // exception, falls through to true.
                                      if (responseString.Equals("success", StringComparison.OrdinalIgnoreCase))
                                      {
                                          MessageBox.Show("Contoso online license servers are not Reachable", "Contoso License Activation");
                                          showPurchaseMessage();
                                          return false;
                                      }
                                  }
                              }
                          }
                      }
                      catch { 
                      }
                      

                      return true;

              }

              [MethodImpl(MethodImplOptions.NoInlining)]
              private bool CheckProductLicense()
              {

                  // Stays 0 unless the trial branch reads the remaining days.
                  int _noofdaysleft = 0;
                  Boolean issigned = false;
                  try
                  {
                      // IsLicense updates licenseKey as a side effect, so the type checks below
                      // see the type it just decided.
                      if (IsLicense())
                      {
                          if (License().LicenseType == VWLicense.licenseType.Trial)
                          {
                              _noofdaysleft = No_of_days_left;
                              // Warns only at exactly 3, 2 or 1 days left. IsLicense returns true
                              // for a trial only while more than 0 days remain.
                              if (_noofdaysleft == 3)
                              {
                                  MessageBox.Show("License is about to expire in 3 days", "Contoso License Activation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                              }
                              else if (_noofdaysleft == 2)
                              {
                                  MessageBox.Show("License is about to expire in 2 days", "Contoso License Activation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                              }
                              else if (_noofdaysleft == 1)
                              {
                                  MessageBox.Show("License is about to expire in 1 days", "Contoso License Activation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                              }

                              // Example: 2 days left shows the 2-day warning, then the purchase
                              // prompt, and the check still passes.
                              if (_noofdaysleft < 4)
                              {
                                  showPurchaseMessage();
                              }
                              issigned = true;
                          }
                          else if ((License().LicenseType == VWLicense.licenseType.Full) || (License().LicenseType == VWLicense.licenseType.Batch))
                          {
                              issigned = true;
                          }
                          else
                          {
                              MessageBox.Show("Contoso Batch License has expired", "Contoso License Activation");
                              issigned = false;
                          }
                      }
                      else if (License().LicenseType == VWLicense.licenseType.Trial)
                      {
                          MessageBox.Show("Trial License has expired", "Contoso License Activation", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                          this.showPurchaseMessage();
                          issigned = false;
                      }
                      else if ((License().LicenseType == VWLicense.licenseType.Full) || (License().LicenseType == VWLicense.licenseType.Batch))
                      {
                          MessageBox.Show(LookupString(2944), LookupString(3100));
                          issigned = false;
                      }
                      else
                      {
                          MessageBox.Show("Contoso Batch License has expired", "Contoso License Activation");
                          issigned = false;
                      }
                  }
                  catch
                  { return false; }

                return issigned;
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              public void showPurchaseMessage()
              {
                  try
                  {
                      // Has the "application-product" form built in the constructor. The names
                      // below are matched exactly, including case.
                      string productName = VWLicense.License().ApplicationProductName;
                      // The browser is opened only when the user answers Yes.
                      DialogResult result1 = MessageBox.Show("You Application Plan Expired, Would like to upgrade now?", "", MessageBoxButtons.YesNo);
                      if (result1 == DialogResult.Yes)
                      {
                          if (productName == "PCManager-Revit_2017")
                          {
                              try
                              {
                                  // Starting a URL goes through the shell. Any failure to open it
                                  // is swallowed.
                                  System.Diagnostics.Process.Start("https://www.vendor.example/revit-plugins");
                              }
                              catch { }
                          }
                          else if (productName == "BIMContent-Pro")
                          {
                              try
                              {
                                  System.Diagnostics.Process.Start("https://www.vendor.example/bimcontent-pro");
                              }
                              catch { }
                          }
                          else if (productName == "BIMContent-Teams")
                          {
                              try
                              {
                                  System.Diagnostics.Process.Start("https://www.vendor.example/bimcontent-teams");
                              }
                              catch { }
                          }
                          else if (productName == "PCManager-Revit_2015")
                          {

                              try
                              {
                                  System.Diagnostics.Process.Start("https://www.vendor.example/revit-plugins");
                              }
                              catch { }
                          }
                          else if (productName == "PhotoView-Revit_2017")
                          {
                              try
                              {
                                  System.Diagnostics.Process.Start("https://www.vendor.example/revit-plugins");
                              }
                              catch { }
                          }
                          else if (productName != "BIMContent-Enterprise" && productName != "RvtFBX_Checker-Revit_2019")
                          {
                              try
                              {
                                  System.Diagnostics.Process.Start("https://www.vendor.example/revit-plugins");
                              }
                              catch { }
                          }

                      }
                  }
                  catch { }
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              public bool IsLicense()
              {
                  string[] licenseinfo;
                  Boolean issigned = false;
                  try
                  {
                      // getLicenseKeyInfo is called twice, and each call reads the store. A
                      // non-null result takes the activated-entry path.
                      if (getLicenseKeyInfo() != null)
                      {
                          // The entry decrypts to a device part at index 0 and a license part at
                          // index 1, the layout ActivateLicense writes.
                          licenseinfo = ((string)VMStringCipher.Decrypt(getLicenseKeyInfo(), "device_id_licensekey_separator")).Split(new string[] { "device_id_licensekey_separator" }, StringSplitOptions.None);
                          issigned = ValidateApp(licenseinfo);
                      }
                      else
                      {
                          // With no activated entry, the trial record decides the result.
                          RegistryStore dn = new RegistryStore();
                          // The registry path is looked up from the app-product name, the same way
                          // ActivateLicense finds the path for Limited licenses.
                          string registryPath = (string)CommonFiles.productNameForReg.getstring(License().AppliactionName + "-" + License().ProductName);
                          string licensekeyinfo = null;
                          licensekeyinfo = (string)dn.sVvjbJ4hB(registryPath);
                          // On first run no record exists, so the trial starts now with the full
                          // allowance and passes at once.
                          if (licensekeyinfo == null)
                          {
                              // Record text is the current time, the separator, then the
                              // allowance, for example now plus separator plus "15".
                              // DateTime.Now.ToString uses the current culture, and the record is
                              // parsed back under the current culture too.
                              string tra = DateTime.Now.ToString() + "device_id_licensekey_separator" + No_Of_Days;
                              dn.VTLqHKVy2(registryPath, VMStringCipher.Encrypt(tra, "device_id_licensekey_separator"));
                              No_of_Days = No_Of_Days;
                              licenseKey = licenseType.Trial;
                              issigned = true;
                          }
                          else
                          {
                              string[] trialInfo = ((string)VMStringCipher.Decrypt(licensekeyinfo, "device_id_licensekey_separator")).Split(new string[] { "device_id_licensekey_separator" }, StringSplitOptions.None);
                              // A record that cannot be decrypted, split or parsed throws and ends
                              // in the catch, which returns false.
                              DateTime installDateTime = Convert.ToDateTime(trialInfo[0]);
                              TimeSpan date = DateTime.Now - installDateTime;
                              // Convert.ToInt32 rounds the fractional days to the nearest integer.
                              // For example, 4.6 days since the start with an allowance of 15
                              // gives 5, so 10 days remain and the check passes. After 15 days, 0
                              // remain and it fails.
                              int datecount = Convert.ToInt32(date.TotalDays);
                              // Uses the allowance stored in the record, so a Limited activation's
                              // day count is honoured rather than the default.
                              No_Of_Days = Convert.ToInt32(trialInfo[1]);
                              No_of_Days = No_Of_Days - datecount;
                              licenseKey = licenseType.Trial;
                              issigned = No_of_Days > 0;
                          }
                      }
                  }
                  catch
                  {
                      // Any failure on either path counts as unlicensed.
                      return false;
                  }
                  return issigned;
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              private string getLicenseKeyInfo()
              {

                  try
                  {

                      // Activated entries are keyed by the app-product name.
                      string licenseKeyString = License().AppliactionName + "-" + License().ProductName;
                      return (string)(new RegistryStore()).cyhVIHQEm(licenseKeyString);
                  }
                  catch
                  {
                      // Returns an empty string rather than null on an exception, so IsLicense
                      // then tries to decrypt that empty value.
                      return "";
                  }

              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              private bool ValidateApp(string[] licenseInfo)
              {
                  // The && short-circuits, so a device mismatch skips ValidateLicenseKey and
                  // licenseKey keeps its earlier value. Fewer than two parts throws, and the
                  // caller catches it.
                  return ValidateDeviceId(licenseInfo[0]) && ValidateLicenseKey(licenseInfo[1]);
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              public bool ValidateDeviceId(string deviceInfo)
              {
                  // Decrypts and splits the same way as the constructor. All three parts must
                  // equal the ones captured at construction, compared in order.
                  string[] deviceInfos = ((string)VMStringCipher.Decrypt(deviceInfo, "DEVICE_KEY_PLACEHOLDER")).Split(new string[] { "DEVICE_KEY_PLACEHOLDER" }, StringSplitOptions.None);
                  if (deviceInfos[0] == val_device_id)
                  {
                      if (deviceInfos[1] == val_device_id_key)
                      {
                          return (deviceInfos[2] == key_device_id_key);
                      }

                  }

                  return false;
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              private bool ValidateLicenseKey(string licenseKey)
              {
                  string[] licenseKeyInfo;
                  // Decrypted parts are application name at index 0, product name at index 1 and
                  // type code at index 2.
                  licenseKeyInfo = ((string)VMStringCipher.Decrypt(licenseKey, "device_id_licensekey_separator")).Split(new string[] { "device_id_licensekey_separator" }, StringSplitOptions.None);
                  string verinf = licenseKeyInfo[2];
                  // Sets the type before the names are compared, so a name mismatch still leaves
                  // Full or Batch in licenseKey.
                  if (verinf == "FULL_LICENSE_CODE_PLACEHOLDER")
                  {
                      this.licenseKey = licenseType.Full;
                  }
                  else if (verinf == "BATCH_LICENSE_CODE_PLACEHOLDER")
                  {
                      this.licenseKey = licenseType.Batch;
                  }
                  else
                  {
                      this.licenseKey = licenseType.Unknown;
                  }

                  // Passes only when both names match this instance and the code is one of the two
                  // recognised values.
                  return (licenseKeyInfo[0] == app_name) && (licenseKeyInfo[1] == product_name) && (verinf == "FULL_LICENSE_CODE_PLACEHOLDER" || verinf == "BATCH_LICENSE_CODE_PLACEHOLDER");
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              private string licenseKeyInfoApp(string licenseString)
              {
                  // Returns the part at index 2. ActivateLicense compares it with enum names such
                  // as "Full".
                  return ((string)VMStringCipher.Decrypt(licenseString, "device_id_licensekey_separator")).Split(new string[] { "device_id_licensekey_separator" }, StringSplitOptions.None)[2];
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              private string licenseKeyInfoProduct(string licenseString)
              {
                  // Returns the part at index 3. ActivateLicense parses it as the day count for a
                  // Limited license.
                  return ((string)VMStringCipher.Decrypt(licenseString, "device_id_licensekey_separator")).Split(new string[] { "device_id_licensekey_separator" }, StringSplitOptions.None)[3];
              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              public bool ActivateLicense(string licenseKey)
              {
                  try
                  {
                      // Keeps the raw stored device id for writing into the entry. Its decrypted
                      // form goes into the request.
                      string deviceIdKey = (string)VMDeviceId.getDeviceId("device_id_key");
                      string deviceKey = (string)VMStringCipher.Decrypt(deviceIdKey, "DEVICE_KEY_PLACEHOLDER");
                      string appProductName = License().AppliactionName + "-" + License().ProductName;
                      
                      string verificationResult;
                      using (System.Net.WebClient c = new System.Net.WebClient())
                      {
                          // Any network or HTTP failure throws here and ends in the catch, which
                          // returns false without a dialog.
                          verificationResult = c.DownloadString(LookupString(4634) + appProductName + "&val_licensekey_key=" + licenseKey + LookupString(1926) + deviceKey);
                      }
                      // Contains is used, so any response text with "success" in it counts.
                      if (verificationResult.Contains("success"))
                      {
                          // Only responses longer than 29 characters are treated as carrying a
                          // payload. The part after the first separator is the encrypted license
                          // string.
                          if (verificationResult.Length > 29)
                          {
                              verificationResult = (string)verificationResult.Split(new string[] { "device_id_licensekey_separator" }, StringSplitOptions.None)[1];
                              string licenseVersion = licenseKeyInfoApp(verificationResult);
                              // Builds the two-part entry, device id then license string, that
                              // IsLicense later splits and checks.
                              string licenseEntry = (string)VMStringCipher.Encrypt(deviceIdKey + "device_id_licensekey_separator" + verificationResult, "device_id_licensekey_separator");
                              RegistryStore dn = new RegistryStore();
                              // A Limited license is stored as a new trial record whose allowance
                              // comes from the response and whose clock starts now. No activated
                              // entry is written.
                              if (licenseVersion == licenseType.Limited.ToString())
                              {
                                  No_Of_Days = 0;
                                  string liceseFilePath = (string)CommonFiles.productNameForReg.getstring(appProductName);
                                  No_Of_Days = Convert.ToInt32(licenseKeyInfoProduct(verificationResult));
                                  string con = DateTime.Now.ToString() + "device_id_licensekey_separator" + No_Of_Days;
                                  dn.VTLqHKVy2(liceseFilePath, VMStringCipher.Encrypt(con, "device_id_licensekey_separator"));
                                  this.licenseKey = licenseType.Trial;
                                  return true;
                              }
                              else if (licenseVersion == licenseType.Full.ToString() || licenseVersion == licenseType.Batch.ToString())
                              {
                                  // The entry is saved under the app-product name, and the result
                                  // is that call's return value. licenseKey is not changed here,
                                  // so the next IsLicense reads the saved entry and sets it.
                                  return dn.GjXRfVoE4(licenseEntry, appProductName);
                              }
                              else
                              {
                                  return false;
                              }
                          }
                          else
                          {
                              // The error dialog appends the raw response to the looked-up text.
                              MessageBox.Show(LookupString(2944), LookupString(3100) + verificationResult);
                              return false;
                          }
                      }
                      else if (verificationResult == LookupString(4894))
                      {
                          MessageBox.Show(LookupString(2944), LookupString(4940));
                          return false;
                      }
                      else if (verificationResult == LookupString(5020))
                      {
                          MessageBox.Show(LookupString(2944), LookupString(5058));
                          return false;
                      }
                      else
                      {
                          MessageBox.Show(LookupString(2944), LookupString(3100) + verificationResult);
                          return false;
                      }
                  }
                  catch
                  {
                      return false;
                  }

              }
              [MethodImpl(MethodImplOptions.NoInlining)]
              private static string LookupString(int id)
              {
                  // Strings come from a resource table by numeric id. The same ids are shared
                  // between methods, for example 2944 for every dialog caption.
                  return (string)Internal.ResourceTable.p3PmljJicK(id);
              }

              public bool FromBatch
              {
                  get { return fromBatch; }
                  set { fromBatch = value; }
              }

              /// <summary>
              /// The setter changes the names used for registry keys and requests, but not
              /// ApplicationProductName or the device parts.
              /// </summary>
              public string AppliactionName
              {
                  get { return app_name; }
                  set { app_name = value; }
              }

              public string ProductName
              {
                  get { return product_name; }
                  set { product_name = value; }
              }

              public string ApplicationProductName
              {
                  get { return strApplicationProductName; }
                  set { strApplicationProductName = value; }

              }

              public string ProductVersion
              {
                  get { return product_version; }
                  set { product_version = value; }

              }
              /// <summary>
              /// Read-only. It is set only through the license checks and activation.
              /// </summary>
              public VWLicense.licenseType LicenseType
              {
                  get { return licenseKey; }
              }

              public int No_of_days_left
              {
                  get
                  {
                      // Clamps a negative remaining count to 0, so an expired trial reports 0
                      // days.
                      if (No_of_Days > 0)

                          return No_of_Days;
                      else
                          return 0;
                  }
              }
              /// <summary>
              /// The three device id parts are set once by the constructor and compared by
              /// ValidateDeviceId.
              /// </summary>
              private string val_device_id;
              private string val_device_id_key;
              private string key_device_id_key;
              /// <summary>
              /// Days remaining, distinct from the No_Of_Days allowance. IsLicense sets it as the
              /// allowance minus the days elapsed.
              /// </summary>
              private int No_of_Days;
              /// <summary>
              /// Set once by the first two-argument License call and returned by both overloads.
              /// </summary>
              private static VWLicense instance;

              
    }
}
