using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace Pelrino.CP.QR.Helper
{
    /// <summary>
    /// Lists the sessions of UserId, read from the Identity server named by the Identity Client's
    /// ServerUrl registry value. UserId is set before Show().
    /// </summary>
    public partial class FrmSessions : Form
    {
        public string UserId { get; set; }

        public FrmSessions()
        {
            InitializeComponent();
        }

        private async void FrmSessions_Load(object sender, EventArgs e)
        {
            try
            {
                string serverUrl = RegistryHelper.GetSoftwareValue("ServerUrl").TrimEnd('/');
                using (HttpClient client = new HttpClient())
                {
                    // The envelope is read whatever the HTTP status, so the server's own error
                    // message reaches the user.
                    HttpResponseMessage response = await client.GetAsync(serverUrl + "/api/sessions?userId=" + Uri.EscapeDataString(UserId));
                    string body = await response.Content.ReadAsStringAsync();
                    MSReturn<List<MSSession>> result = JsonConvert.DeserializeObject<MSReturn<List<MSSession>>>(body);

                    if (!result.Success || result.HasErrors())
                    {
                        List<string> messages = new List<string> { result.Message };
                        if (result.HasErrors())
                        {
                            messages.AddRange(result.Errors.Select(x => x.Message));
                        }
                        lblMessage.Text = string.Join(Environment.NewLine, messages.Where(x => !string.IsNullOrEmpty(x)));
                        dgvSessions.DataSource = new List<MSSession>();
                        return;
                    }

                    dgvSessions.DataSource = result.Data ?? new List<MSSession>();
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("Unable to load sessions. " + ex.Message);
                lblMessage.Text = ex.Message;
            }
        }
    }
}
