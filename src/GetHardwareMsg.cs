/*
 * Reads identifiers of the machine: a MAC address from the network interface list and the
 * processor id through WMI's Win32_Processor class.
 */
using System;
using System.Management;
using System.Net.NetworkInformation;

namespace ComputerMsg
{
    /// <summary>
    /// 获取电脑硬件信息
    /// </summary>
    public class GetHardwareMsg
    {
        /// <summary>
        /// 第一块有物理地址的非回环网卡的 MAC 地址，没有时返回空串
        /// </summary>
        public static string GetMacAddressByNetworkInformation()
        {
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.NetworkInterfaceType == NetworkInterfaceType.Loopback) continue;
                // PhysicalAddress.ToString gives hex digits with no separators, such as
                // "001A2B3C4D5E". An interface without an address gives "" and is skipped.
                string mac = adapter.GetPhysicalAddress().ToString();
                if (mac.Length > 0) return mac;
            }
            return string.Empty;
        }

        /// <summary>
        /// CPU 序列号，无法读取时返回 "unknow"
        /// </summary>
        public string GetCpuID()
        {
            try
            {
                using (ManagementClass mc = new ManagementClass("Win32_Processor"))
                {
                    foreach (ManagementObject mo in mc.GetInstances())
                    {
                        // Only the first processor instance is read. A null ProcessorId, missing
                        // WMI, or zero instances all end in "unknow".
                        return mo.Properties["ProcessorId"].Value.ToString();
                    }
                }
            }
            catch (Exception)
            {
            }
            return "unknow";
        }
    }
}
