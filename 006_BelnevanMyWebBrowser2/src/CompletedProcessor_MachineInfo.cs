/*
 * Writes facts about the local machine into page elements after a document finishes loading.
 * DoProcessor looks up seven fixed element ids in the document. For each element present, it sets
 * the element's value attribute from Environment, a DNS lookup of the machine name, or WMI queries
 * run by the private helpers. The helpers join multiple results with semicolons. DoProcessor
 * returns false on every path, whether or not any field was filled.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Management;
using System.Windows.Forms;
using System.Net;
using Belnevan.CommonService;
using Belnevan.IECore;


namespace Belnevan.MyWebBrowser2
{
    public class CompletedProcessor_MachineInfo : IWebDocCompletedProcessor 
    {
        public string Key
        {
            get
            { return "machineinfo"; }
        }

        /// <summary>
        /// A null browser or document stops before any lookup. After that, each id is handled on
        /// its own, and an id missing from the page is skipped. A page therefore receives only the
        /// values whose elements it declares.
        /// </summary>
        public bool DoProcessor(ExtendedWebBrowser browser, WebBrowserDocumentCompletedEventArgs e)
        {
            if (null == browser) return false;

            HtmlDocument doc = browser.Document;
            if (null == doc) return false;

            HtmlElement element = null;
            // The string indexer of doc.All finds an element by id or name and yields null when
            // none matches, which the null check below relies on.
            element = doc.All[C_MACHINEINFO_HOSTNAME];
            if (null != element)
            {
                element.SetAttribute("value", System.Environment.MachineName);
            }

            element = doc.All[C_MACHINEINFO_OSVERSION];
            if (null != element)
            {
                element.SetAttribute("value",System.Environment.OSVersion.VersionString);
            }

            element = doc.All[C_MACHINEINFO_IPADDRESS];
            if (null != element)
            {
                // The IP and MAC lookups run only when their elements exist, so a page without
                // them does not trigger the DNS and WMI queries.
                element.SetAttribute("value", this.GetIPAddress());
            }

            element = doc.All[C_MACHINEINFO_MACADDRESS];
            if (null != element)
            {
                element.SetAttribute("value", this.GetMacAddress());
            }

            element = doc.All[C_MACHINEINFO_Win32_Processor_ProcessorId];
            if (null != element)
            {
                // The result holds one entry per WMI instance, each followed by a semicolon. For
                // example, two processors with ids A and B give "A;B;".
                element.SetAttribute("value", this.GetHardwareInfo("Win32_Processor", "ProcessorId"));
            }

            element = doc.All[C_MACHINEINFO_Win32_BaseBoard_SerialNumber];
            if (null != element)
            {
                element.SetAttribute("value", this.GetHardwareInfo("Win32_BaseBoard", "SerialNumber"));
            }

            element = doc.All[C_MACHINEINFO_Win32_BIOS_SerialNumber];
            if (null != element)
            {
                element.SetAttribute("value", this.GetHardwareInfo("Win32_BIOS", "SerialNumber"));
            }

            return false;
        }

        /// <summary>
        /// Binds straight to the Win32_LogicalDisk instance for drive c: and reads
        /// VolumeSerialNumber. Any exception, including ToString on a null property value, yields
        /// an empty string.
        /// </summary>
        public string GetDiskVolumeSerialNumber()
        {
            try
            {
                ManagementObject disk = new ManagementObject("win32_logicaldisk.deviceid=\"c:\"");
                disk.Get();
                return disk.GetPropertyValue("VolumeSerialNumber").ToString();
            }
            catch
            {
                return string.Empty;
            }
        }

        #region

        /// <summary>
        /// Element ids the page must use for each value. DoProcessor matches them exactly through
        /// doc.All.
        /// </summary>
        private const string C_MACHINEINFO_HOSTNAME = "MACHINEINFO_972A6CEA-4351-4385-A2EE-326C463ECCED";
        private const string C_MACHINEINFO_OSVERSION = "MACHINEINFO_5D6677BC-03B4-42BB-B4F3-29FEDDC7DDA2";
        private const string C_MACHINEINFO_IPADDRESS = "MACHINEINFO_7DCCE62D-9C03-4F53-8E7D-78A7797CF150";
        private const string C_MACHINEINFO_MACADDRESS = "MACHINEINFO_C5BFE37B-D376-4DAD-80C0-379553E7880C";
        private const string C_MACHINEINFO_Win32_Processor_ProcessorId = "MACHINEINFO_81C166E5-54C5-4C15-B76F-C3580BEC249B"; 
        private const string C_MACHINEINFO_Win32_BaseBoard_SerialNumber = "MACHINEINFO_DFC9AD58-FB75-43C0-81D1-3D77FED8D306";
        private const string C_MACHINEINFO_Win32_BIOS_SerialNumber = "MACHINEINFO_F4A47413-0E43-4846-97D0-D40C8A9C8D14";
            

        /// <summary>
        /// Resolves the machine's own name through DNS and keeps every address except IPv6
        /// link-local, multicast, site-local and Teredo ones. Nothing here catches a resolution
        /// exception, so it leaves DoProcessor too.
        /// </summary>
        private string GetIPAddress()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            int ipcount = 0;
            IPHostEntry host = Dns.GetHostEntry(Environment.MachineName);
            for (int i = 0; i < host.AddressList.Length; i++)
            {
                if (host.AddressList[i].IsIPv6LinkLocal ||
                    host.AddressList[i].IsIPv6Multicast ||
                    host.AddressList[i].IsIPv6SiteLocal ||
                    host.AddressList[i].IsIPv6Teredo)
                {
                }
                else
                {
                    // The separator goes before every kept address after the first kept one. The
                    // sb.Length check covers a skipped first entry. For example, a list of a
                    // link-local IPv6 address, then A, then B gives "A;B" with no leading or
                    // trailing semicolon.
                    if (i > 0 && sb.Length > 0)
                    {
                        sb.Append(";");
                    }

                    sb.Append(host.AddressList[i]);
                    ipcount++;
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// Enumerates WMI network adapter configurations and collects the MacAddress of each
        /// adapter that is IP-enabled. Every MAC is followed by a semicolon, so two such adapters
        /// give "M1;M2;".
        /// </summary>
        private string GetMacAddress()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            
            using (ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration"))
            using (ManagementObjectCollection moc = mc.GetInstances())
            {
                foreach (ManagementObject mo in moc)
                {
                    // IPEnabled arrives as a boolean, whose string form is "True", hence the
                    // string comparison.
                    if (mo["IPEnabled"].ToString() == "True")
                    {
                        sb.Append(string.Format("{0};", mo["MacAddress"].ToString()));
                    }
                }
            }
            return sb.ToString();
        }
        
        /// <summary>
        /// Runs a select * query on the WMI class named by Key and, per instance, takes the
        /// property whose name equals subKey ignoring case. Each non-empty value is appended with a
        /// trailing semicolon. An exception is logged with Key and subKey, and the text gathered up
        /// to that point is returned.
        /// </summary>
        private string GetHardwareInfo(string Key, string subKey)
        {
            string rtnstring = string.Empty;
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from " + Key);
            try
            {
                foreach (ManagementObject share in searcher.Get())
                {
                    // Reset per instance, so an instance without a usable value adds nothing
                    // instead of repeating the previous instance's value.
                    rtnstring = string.Empty;
                    foreach (PropertyData info in share.Properties)
                    {

                        if (subKey.ToLower() != info.Name.ToLower()) continue;

                        if (info.Value == null || info.Value.ToString() == "") continue;
                        
                        // The switch compares runtime type names. String and UInt16 arrays become
                        // space-separated text with a trailing space, e.g. {1, 2} gives "1 2 ".
                        // The continue skips the plain ToString assignment below.
                        switch (info.Value.GetType().ToString())
                        {
                            case "System.String[]":
                                string[] str = (string[])info.Value;
                                string str1 = "";
                                foreach (string st in str)
                                {
                                    str1 += st + " ";
                                }
                                rtnstring = str1;
                                continue;
                            case "System.UInt16[]":
                                ushort[] shortst = (ushort[])info.Value;
                                string str2 = "";
                                foreach (ushort st in shortst)
                                {
                                    str2 += st.ToString() + " ";
                                }
                                rtnstring = str2;
                                continue;
                        }

                        rtnstring = info.Value.ToString();

                    } //end foreach

                    if (!string.IsNullOrEmpty(rtnstring))
                    {
                        sb.Append(string.Format("{0};",rtnstring));
                    }
                }
            }
            catch (Exception ex)
            { LogHelper.RunLogger(ex.Message, ex, Key, subKey); }

            return sb.ToString();
        }

        /// <summary>
        /// Collects every non-empty property of every instance into a dictionary keyed by property
        /// name. With a second instance, Add meets a name already present and throws. The catch
        /// logs that, and the entries gathered so far are returned.
        /// </summary>
        private Dictionary<string, string> GetHardwareInfo(string Key)
        {
            Dictionary<string, string> dict = new Dictionary<string, string>();

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from " + Key);
            try
            {
                foreach (ManagementObject share in searcher.Get())
                {
                    foreach (PropertyData info in share.Properties)
                    {

                        if (info.Value == null || info.Value.ToString() == "") continue;
                        
                        switch (info.Value.GetType().ToString())
                        {
                            case "System.String[]":
                                string[] str = (string[])info.Value;
                                string str1 = "";
                                foreach (string st in str)
                                {
                                    str1 += st + " ";
                                }
                                dict.Add(info.Name, str1);
                                continue;
                            case "System.UInt16[]":
                                ushort[] shortst = (ushort[])info.Value;
                                string str2 = "";
                                foreach (ushort st in shortst)
                                {
                                    str2 += st.ToString() + " ";
                                }
                                dict.Add(info.Name, str2);
                                continue;
                        }

                        dict.Add(info.Name, info.Value.ToString());

                    } //end foreach
                }
            }
            catch (Exception ex)
            { LogHelper.RunLogger(ex.Message, ex, Key); }

            return dict;
        }


        #endregion 

    }
}
