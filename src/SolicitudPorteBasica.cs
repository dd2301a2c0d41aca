using SolvirelWebSalidaNueva;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Renci.SshNet.Messages;
using WindowsApp3.My.Resources;

namespace WindowsApp3
{
    public partial class SolicitudPorteBasica : Form
    {
        /// <summary>
        /// Creates the connections, parcel list, attachment list and working tables before
        /// InitializeComponent, so they already exist when designer-wired handlers or Load run.
        /// </summary>
        public SolicitudPorteBasica()
        {
            // Load is subscribed here rather than in the designer code, so Load runs only through
            // this line.
            this.Load += SolicitudPorteBasica_Load;

            cnx = new Conexion();
            cnx2 = new Conexion();
            // The parcel counter starts at zero for a new request.
            nuevobulto = 0;
            array_bultos = new ArrayList();

            tablaemail = new DataTable();
            tablaemailorigen = new DataTable();
            tablaemaildestino = new DataTable();
            tablaemailestados = new DataTable();
            tablaemailgenerales = new DataTable();
            tablaemailcontorigen = new DataTable();
            tablaemailcontdestino = new DataTable();

            adjuntos = new ArrayList();
            rel_nombre = new Hashtable();

            tabla_01 = new DataTable();
            tabla_02 = new DataTable();
            tabla_03 = new DataTable();
            tabla_04 = new DataTable();
            tabla_05 = new DataTable();
            tabla_06 = new DataTable();
            tabla_07 = new DataTable();
            tabla_08 = new DataTable();
            tabla_09 = new DataTable();
            tabla_10 = new DataTable();
            tabla_11 = new DataTable();
            tabla_12 = new DataTable();

            InitializeComponent();
        }

        // Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            // The finally block means base.Dispose always runs, even if disposing the component
            // container throws.
            try
            {
                // Components are released only on an explicit Dispose and only when the container
                // was created.
                if (disposing && components is object)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }
    }
}
