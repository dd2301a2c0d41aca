/*
 * Each test starts from known data: the constructor reloads the SQL script into the database and
 * rewrites two upload files. A test then opens the window, fills its controls by name, clicks
 * Button1 and reads what reached the Maildir. The tests share the database, mailbox and upload
 * folder, so tests run at the same time would see each other's data.
 */
using System.Configuration;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MimeKit;
using MySql.Data.MySqlClient;
using Xunit;

namespace WindowsApp3.Tests
{
    // The window as Program.Main makes it, on tests/datos.sql; the mail as the SMTP server of
    // scripts/servicios.sh leaves it in its Maildir (MimeKit drops the subject's leading space).
    public class SolicitudPorteBasicaTests
    {
        /// <summary>
        /// Delivered, unread mail lands in this folder, one file per message.
        /// </summary>
        private const string Buzon = "/var/mail/windowsapp3/new";
        /// <summary>
        /// The file name without extension is the upload id that Funciones looks up in rel_nombre
        /// to name the attachment.
        /// </summary>
        private const string Uploads = "/var/www/html/portalSolvirel/uploads/portes/";

        public SolicitudPorteBasicaTests()
        {
            using (MySqlConnection conexion = new MySqlConnection(ConfigurationManager.ConnectionStrings["conexion"].ConnectionString))
            {
                conexion.Open();
                // The path climbs four folders from the test binary's directory to
                // tests/datos.sql, and the whole script runs as one command.
                new MySqlCommand(File.ReadAllText("../../../../datos.sql"), conexion).ExecuteNonQuery();
            }
            // Upload id 501 is expected to come out as the attachment albaran.txt in the porte 1
            // test.
            File.WriteAllText(Uploads + "501.txt", "Albarán del porte 1");
            File.WriteAllText(Uploads + "503.txt", "Plano del porte 3");
        }

        private static SolicitudPorteBasica Ventana()
        {
            SolicitudPorteBasica ventana = new SolicitudPorteBasica();
            // Show raises the form's Load event and creates its controls before the test touches
            // them.
            ventana.Show();
            return ventana;
        }

        // Types the porte into the window, presses "Enviar solicitud" and reads the one mail that arrives,
        // or null when the send ends in its MsgBox, which a timer closes
        private static MimeMessage Enviar(SolicitudPorteBasica ventana, string porte, string revision)
        {
            // Emptying the mailbox first means the mail read at the end can only come from this
            // click.
            foreach (string correo in Directory.GetFiles(Buzon))
            {
                File.Delete(correo);
            }
            ventana.Controls["TextBox45"].Text = porte;
            ventana.Controls["TextBox46"].Text = revision;
            ventana.Controls["ComboBoxAsuntoDatosGenerales"].Text = "Traslado de bombas";
            ventana.Controls["ComboBox3"].Text = "Urgente";
            // PerformClick blocks while a modal box is open. The timer still ticks inside that
            // modal loop and, after 2 s, closes the last open form other than the window.
            Timer cierre = new Timer { Interval = 2000 };
            cierre.Tick += (s, e) => { cierre.Stop(); Application.OpenForms.Cast<Form>().Last(f => f != ventana).Close(); };
            cierre.Start();
            ((Button)ventana.Controls["Button1"]).PerformClick();
            // When the click returns without a box, disposing the timer keeps it from firing later
            // during another send.
            cierre.Dispose();
            // The result is null when no mail arrived, and SingleOrDefault throws if more than one
            // did.
            return Directory.GetFiles(Buzon).Select(correo => MimeMessage.Load(correo)).SingleOrDefault();
        }

        private static string[] Destinatarios(MimeMessage mail)
        {
            // Addresses keep their To order, so the tests also check the order in which recipients
            // are added.
            return mail.To.Mailboxes.Select(m => m.Address).ToArray();
        }

        [Fact]
        public void LaVentanaLlenaLosCombosDesdeLaBaseDeDatos()
        {
            using SolicitudPorteBasica ventana = Ventana();
            // GetItemText compares the displayed text rather than the bound item objects.
            Assert.Equal(new[] { "Devolución de material", "Traslado de bombas" }, ((ComboBox)ventana.Controls["ComboBoxAsuntoDatosGenerales"]).Items.Cast<object>().Select(((ComboBox)ventana.Controls["ComboBoxAsuntoDatosGenerales"]).GetItemText));
            ComboBox personas = (ComboBox)ventana.Controls["ComboBox13"];
            Assert.Equal(new[] { "Ana Solicitante", "Luis Origen", "Marta Destino", "Pedro Sin Correo", "Transportes Externos" }, personas.Items.Cast<object>().Select(personas.GetItemText));
            personas.Text = "Transportes Externos";
            // Setting Text selects the matching item, so SelectedValue yields that person's id as
            // a boxed int.
            Assert.Equal(1000001, personas.SelectedValue);
            ComboBox clasificaciones = (ComboBox)ventana.Controls["ComboBox3"];
            Assert.Equal(new[] { "Normal", "Urgente" }, clasificaciones.Items.Cast<object>().Select(clasificaciones.GetItemText));
        }

        [Fact]
        public void EnviarSolicitudMandaElMailDelPorte()
        {
            using SolicitudPorteBasica ventana = Ventana();
            MimeMessage mail = Enviar(ventana, "1", "0");

            // There are six recipients for porte 1, and each office's warehouse address follows
            // the person from that office.
            Assert.Equal(new[] { "portes@empresa.example", "ana.solicitante@empresa.example", "luis.origen@empresa.example", "almacen.vigo@empresa.example", "marta.destino@empresa.example", "almacen.madrid@empresa.example" }, Destinatarios(mail));
            Assert.Equal("PORTE: 1, 09:00-13:00, Urgente (Solicitado) Vigo a Madrid", mail.Subject);
            // Choosing Urgente in ComboBox3 reaches the mail as urgent priority.
            Assert.Equal(MessagePriority.Urgent, mail.Priority);
            // Exactly one attachment is expected; 501.txt is renamed through its upload id.
            MimePart adjunto = mail.Attachments.Cast<MimePart>().Single();
            Assert.Equal("albaran.txt", adjunto.FileName);
            using (StreamReader contenido = new StreamReader(adjunto.Content.Open()))
            {
                Assert.Equal("Albarán del porte 1", contenido.ReadToEnd());
            }
            Assert.Contains("<h2>Solicitado</h2>", mail.HtmlBody);
            Assert.Contains("<td>Palet</td>", mail.HtmlBody);
            // The angle brackets in the stored value show that cell text is HTML-encoded.
            Assert.Contains("<td>Cuidado &lt;vidrio&gt;</td>", mail.HtmlBody);
            Assert.Contains("<td>600111222</td>", mail.HtmlBody);
            Assert.Contains("<th>Total_Bultos</th>", mail.HtmlBody);
            // Porte 1 is at state Solicitado, at most 5, so both columns are hidden.
            Assert.DoesNotContain("<th>Agencia</th>", mail.HtmlBody);
            Assert.DoesNotContain("<th>Servicio</th>", mail.HtmlBody);
        }

        [Fact]
        public void ElAsuntoDependeDelEstadoYDeLaRevision()
        {
            using SolicitudPorteBasica ventana = Ventana();
            MimeMessage mail = Enviar(ventana, "2", "0");
            // Porte 2 is past state 5, so the Agencia and Servicio headers and cells appear side
            // by side in that order.
            Assert.Equal("PORTE: Traslado de bombas (Asignado a agencia) Agencia Sur SERVICIO SOLICITADO Normal", mail.Subject);
            Assert.Contains("<th>Agencia</th><th>Servicio</th>", mail.HtmlBody);
            Assert.Contains("<td>Agencia Sur</td><td>Normal</td>", mail.HtmlBody);

            // A nonzero revision adds a "Rev. N. " prefix to the same subject porte 1 gets with
            // revision 0.
            Assert.Equal("Rev. 2. PORTE: 1, 09:00-13:00, Urgente (Solicitado) Vigo a Madrid", Enviar(ventana, "1", "2").Subject);
        }

        [Fact]
        public void LosAlmacenesVanPorDelegacionSinRepetirNiVacios()
        {
            using SolicitudPorteBasica ventana = Ventana();
            MimeMessage mail = Enviar(ventana, "3", "0");
            // Warehouse addresses follow each office, with no repeats and no empty entries.
            Assert.Equal(new[] { "portes@empresa.example", "ana.solicitante@empresa.example", "almacen.coruna@empresa.example", "armazem.sines@empresa-pt.example" }, Destinatarios(mail));

            // Porte 4: no requester email, addresses of no office, no arrival date nor delivery schedule
            Assert.Equal(new[] { "portes@empresa.example", "luis.origen@empresa.example", "marta.destino@empresa.example" }, Destinatarios(Enviar(ventana, "4", "0")));
        }

        [Fact]
        public void UnSegundoEnvioLlevaSoloLosAdjuntosDeSuPorte()
        {
            using SolicitudPorteBasica ventana = Ventana();
            // The attachments of porte 1 must not carry over into the next mail sent from the same
            // window.
            Enviar(ventana, "1", "0");
            MimeMessage mail = Enviar(ventana, "3", "0");
            Assert.Equal(new[] { "plano.txt" }, mail.Attachments.Select(a => a.ContentDisposition.FileName));
        }

        [Fact]
        public void UnEnvioFallidoNoImpideElSiguiente()
        {
            using SolicitudPorteBasica ventana = Ventana();
            // Porte 5 is past state 5 with no agency: its send fails
            Assert.Null(Enviar(ventana, "5", "0"));
            // After a failed send, the same window can still send the next porte.
            Assert.NotNull(Enviar(ventana, "1", "0"));
        }
    }
}
