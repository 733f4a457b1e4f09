/*
 * Runs the current thread under another Windows account. The constructor starts impersonation at
 * once: it reverts any existing impersonation, logs the account on interactively, duplicates the
 * token and impersonates it. Dispose undoes the impersonation. Any failing step throws a
 * Win32Exception carrying the last Win32 error code.
 */
using System;
using System.Web;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.ComponentModel;

namespace ScanToSimsServer
{
    public class Impersonator : IDisposable
    {
        /// <summary>
        /// Win32 values: logon type 2 is interactive logon, and provider 0 is the default logon
        /// provider.
        /// </summary>
        const int LOGON32_LOGON_INTERACTIVE = 2;
        const int LOGON32_PROVIDER_DEFAULT = 0;

        /// <summary>
        /// Stays null until impersonation succeeds, which is why UndoImpersonation checks it.
        /// </summary>
        WindowsImpersonationContext impersonationContext;

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int LogonUser(
            string lpszUserName,
            string lpszDomain,
            string lpszPassword,
            int dwLogonType,
            int dwLogonProvider,
            ref IntPtr phToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern int DuplicateToken(
            IntPtr hToken,
            int impersonationLevel,
            ref IntPtr hNewToken);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern bool RevertToSelf();

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool CloseHandle(
            IntPtr handle);

        public Impersonator(string userName, string domainName, string password)
        {
            ImpersonateValidUser(userName, domainName, password);
        }

        public void Dispose()
        {
            UndoImpersonation();
        }

        private void ImpersonateValidUser(string userName, string domain, string password)
        {
            WindowsIdentity tempWindowsIdentity = null;
            IntPtr token = IntPtr.Zero;
            IntPtr tokenDuplicate = IntPtr.Zero;

            try
            {
                // RevertToSelf first drops any impersonation already on the thread, so the logon
                // runs under the process identity.
                if (RevertToSelf())
                {
                    if (LogonUser(userName, domain, password, LOGON32_LOGON_INTERACTIVE, LOGON32_PROVIDER_DEFAULT, ref token) != 0)
                    {
                        // Level 2 is the Win32 SecurityImpersonation level, which the token needs
                        // before the thread can impersonate it.
                        if (DuplicateToken(token, 2, ref tokenDuplicate) != 0)
                        {
                            tempWindowsIdentity = new WindowsIdentity(tokenDuplicate);
                            impersonationContext = tempWindowsIdentity.Impersonate();
                        }
                        else
                        {
                            throw new Win32Exception(Marshal.GetLastWin32Error());
                        }
                    }
                    else
                    {
                        throw new Win32Exception(Marshal.GetLastWin32Error());
                    }
                }
                else
                {
                    throw new Win32Exception(Marshal.GetLastWin32Error());
                }
            }
            finally
            {
                // Both raw handles are closed whether the steps succeed or throw; a zero handle
                // means it was never opened.
                if (token != IntPtr.Zero)
                {
                    CloseHandle(token);
                }
                if (tokenDuplicate != IntPtr.Zero)
                {
                    CloseHandle(tokenDuplicate);
                }
            }
        }

        /// <summary>
        /// Does nothing if impersonation never started.
        /// </summary>
        private void UndoImpersonation()
        {
            if (impersonationContext != null)
            {
                impersonationContext.Undo();
            }
        }
    }
}
