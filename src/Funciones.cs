using System.Collections;
using System.Configuration;
using System.IO;
using System.Net.Mail;
using System.Text;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Renci.SshNet;

namespace WindowsApp3
{
    /// <summary>
    /// Sends the porte mails: the attachments are files of the web server, fetched over SFTP.
    /// </summary>
    public class Funciones
    {
        private ArrayList adjuntos;
        private Hashtable rel_nombre;
        private MailPriority prioridad;

        /// <param name="adjuntos">paths on the web server of the files to attach</param>
        /// <param name="rel_nombre">name of each attachment by its upload id</param>
        public Funciones(ArrayList adjuntos, Hashtable rel_nombre, MailPriority prioridad)
        {
            this.adjuntos = adjuntos;
            this.rel_nombre = rel_nombre;
            this.prioridad = prioridad;
        }

        public void EnvioMail(string destinatarios, string asunto, string contenido)
        {
            MailMessage mensaje = new MailMessage();
            mensaje.From = new MailAddress(ConfigurationManager.AppSettings["remitente"]);
            foreach (string destinatario in Strings.Split(destinatarios, "; "))
            {
                mensaje.To.Add(destinatario);
            }
            mensaje.Subject = asunto;
            mensaje.Body = contenido;
            mensaje.IsBodyHtml = true;
            // UTF-8 goes out in base64, so no line of the HTML is longer than SMTP allows
            mensaje.BodyEncoding = new UTF8Encoding(false);
            mensaje.Priority = prioridad;

            if (adjuntos.Count > 0)
            {
                using (SftpClient sftp = new SftpClient(ConfigurationManager.AppSettings["servidorSftp"], Conversions.ToInteger(ConfigurationManager.AppSettings["puertoSftp"]), ConfigurationManager.AppSettings["usuarioSftp"], ConfigurationManager.AppSettings["claveSftp"]))
                {
                    sftp.Connect();
                    foreach (string ruta in adjuntos)
                    {
                        MemoryStream fichero = new MemoryStream();
                        sftp.DownloadFile(ruta, fichero);
                        fichero.Position = 0;
                        mensaje.Attachments.Add(new Attachment(fichero, Conversions.ToString(rel_nombre[Path.GetFileNameWithoutExtension(ruta)])));
                    }
                }
            }

            SmtpClient smtp = new SmtpClient(ConfigurationManager.AppSettings["servidorSmtp"], Conversions.ToInteger(ConfigurationManager.AppSettings["puertoSmtp"]));
            smtp.Send(mensaje);
        }
    }
}
