using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Bootstrap;

namespace belveVia
{
    public partial class belveVia
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public belveVia()
        {
            // Runs before any field is assigned, so it cannot rely on the fields set below.
            RunBootstrap();
            columns = new Dictionary<String, ColumnTable>();
            startTime = GetNow();  // Save current time
            apiService = new DataClient();
            filePath = (String)ConcatTwo(GetBaseDirectory(GetAppDomain()), NativeLoader.ResolveString(2700));  // get Full Path
            apiKey = NativeLoader.ResolveString(2772);
            cryptoIv = NativeLoader.ResolveString(2864);
            // Registration comes last, so whatever receives this instance finds every field above
            // already assigned.
            RegisterConnector(this);
        }

        ///////////////////////////////////////////////////////////////////////////
        ///////////  C o n n e c t o r   W i z a r d s   //////////////////////////
        ///////////////////////////////////////////////////////////////////////////

        // Display the wizard of setting connector Accounts
        // [ IN: Accounts ] [  OUT: function name ]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Object RunWizardAccounts(List<String> parameters)
        {
            // Any exception from pruning, building the form or showing it goes to a message box
            // and yields null, the same result as a cancelled dialog.
            try
            {
                PruneVariables();
                SettingsForm wizard = new SettingsForm(this, parameters);
                // Mode is set before ShowDialog so the form opens already in the right mode.
                wizard.SetProMode(proMode);
                DialogResult res = wizard.ShowDialog();
                // The closed dialog is released; its function list stays readable.
                wizard.Dispose();
                // Any result other than OK, such as Cancel or closing the window, falls through to
                // return null.
                if (res == DialogResult.OK)
                {
                    return wizard.GetFunction();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(NativeLoader.ResolveString(2956) + e.Message);
            }
            return null;
        }

        // Display the wizard of setting Core reports
        // [ IN: Core Reports ] [ OUT: function name ]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Object RunWizardCoreReports( List<String> parameters)
        {
            try
            {
                PruneVariables();
                ConnectorForm wizard = new ConnectorForm( this, parameters);
                wizard.SetProMode(proMode);
                DialogResult res = wizard.ShowDialog();
                wizard.Dispose();
                if (res == DialogResult.OK)
                {
                    return wizard.GetFunction();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(NativeLoader.ResolveString(3006) + e.Message );
            }
            return null;
        }

        // Display the wizard of setting MCF reports
        // [ IN: MCF Reports ] [ OUT: function name ]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Object RunWizardMCFReports(List<String> parameters)
        {
            try
            {
                PruneVariables();
                ConnectorForm wizard = new ConnectorForm(this, parameters);
                wizard.SetProMode(proMode);
                DialogResult res = wizard.ShowDialog();
                wizard.Dispose();
                if (res == DialogResult.OK)
                {
                    return wizard.GetFunction();
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(NativeLoader.ResolveString(3058) + e.Message);
            }
            return null;
        }

        ///////////////////////////////////////////////////////////////////////////
        ///////////  E x t e n s i o n   F u n c t i o n   2  /////////////////////
        ///////////////////////////////////////////////////////////////////////////

        // [ IN: Extension Function ]
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public Object RunFunctionAccounts(String function)
        {
            String value = GetVariableValue(NativeLoader.ResolveString(3110));

            // An empty value, or one equal to the resolved marker text, falls back to the last
            // stored token.
            if (IsEmptyText(value) || TextValueEquals(value, NativeLoader.ResolveString(3128)))
            {
                value = ReadDefaultLogin();
            }
            // Removes the setting named by the resolved value, which may be the fallback token.
            SetDefaultLogin(value);
            // The return is always built by BuildErrorResult, with the resolved value appended to
            // a resolved prefix.
            return BuildErrorResult((String)ConcatTwo(NativeLoader.ResolveString(3134), value));
        }
    }
}
