/*
 * A form for requesting a shipment. On load it fills three combo boxes from MySQL queries through
 * cnx2: subjects, a merged list of employees and external contacts, and the distinct shipment
 * classifications. Button1 uses the separate cnx connection to read two values for the shipment id
 * typed in TextBox45, its open status and its destination delivery schedule. It stores them in the
 * nuevo_estadoTexto and hora_entrega fields and then calls mandar_email_solicitado.
 */
using SolvirelWebSalidaNueva;
using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;
using Renci.SshNet.Messages;
using WindowsApp3.My.Resources;

namespace WindowsApp3
{
    public partial class SolicitudPorteBasica : Form
    {
        /// <summary>
        /// Each handler uses its own connection: cnx for Button1_Click and cnx2 for the load
        /// handler. Each handler opens its connection only when isOpen reports it closed, and
        /// closes it at the end.
        /// </summary>
        private Conexion cnx;
        private Conexion cnx2;
        private int nuevobulto;
        private ArrayList array_bultos;
        private ArrayList adjuntos;
        private Hashtable rel_nombre;
        /// <summary>
        /// One reader field serves both queries in Button1_Click, so it is closed after each loop
        /// before the next ExecuteReader runs on the same connection.
        /// </summary>
        private MySqlDataReader lect;
        /// <summary>
        /// Never reset between clicks, so if a query returns no rows this keeps the value from an
        /// earlier click.
        /// </summary>
        private string nuevo_estadoTexto;
        private string hora_entrega;

        // Tablas con los datos del porte para el HTML del mail
        private DataTable tablaemail;
        private DataTable tablaemailorigen;
        private DataTable tablaemaildestino;
        private DataTable tablaemailestados;
        private DataTable tablaemailgenerales;
        private DataTable tablaemailcontorigen;
        private DataTable tablaemailcontdestino;

        /// <summary>
        /// Kept as fields because the first three are bound as combo DataSources and must outlive
        /// the load handler.
        /// </summary>
        private DataTable tabla_01;
        private DataTable tabla_02;
        private DataTable tabla_03;
        private DataTable tabla_04;
        private DataTable tabla_05;
        private DataTable tabla_06;
        private DataTable tabla_07;
        private DataTable tabla_08;
        private DataTable tabla_09;
        private DataTable tabla_10;
        private DataTable tabla_11;
        private DataTable tabla_12;

        public SolicitudPorteBasica()
        {
            // Load fires when the form is first shown, after InitializeComponent has created the
            // combos the handler binds.
            this.Load += SolicitudPorteBasica_Load;

            cnx = new Conexion();
            cnx2 = new Conexion();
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
            try
            {
                // The `is object` test is a null check, so Dispose works even when no components
                // were created.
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

        // Llena los combos de asuntos, personas (empleados y contactos externos) y clasificaciones
        private void SolicitudPorteBasica_Load(object sender, EventArgs e)
        {
            if (!cnx2.isOpen())
            {
                cnx2.abrirConexion();
            }

            // Fill appends rows, and Load runs once per form instance, so each table is filled
            // once.
            MySqlDataAdapter sda01 = new MySqlDataAdapter("SELECT id_asunto, asunto FROM asuntos ORDER BY asunto", cnx2.conexion);
            sda01.Fill(tabla_01);
            ComboBoxAsuntoDatosGenerales.DataSource = tabla_01;
            ComboBoxAsuntoDatosGenerales.DisplayMember = "asunto";
            ComboBoxAsuntoDatosGenerales.ValueMember = "id_asunto";

            // Los contactos externos tienen ids mayores que 1000000
            MySqlDataAdapter sda02 = new MySqlDataAdapter("SELECT cod_empleado AS id_persona, nombre_completo FROM empleados\r\nUNION SELECT id_contacto_externo, nombre_completo FROM prts_contactos_externos ORDER BY nombre_completo", cnx2.conexion);
            // The ValueMember name id_persona comes from the alias in the first SELECT, because a
            // UNION takes its column names from its first query. UNION also drops duplicate rows,
            // and the ORDER BY sorts the merged list.
            sda02.Fill(tabla_02);
            ComboBox13.DataSource = tabla_02;
            ComboBox13.DisplayMember = "nombre_completo";
            ComboBox13.ValueMember = "id_persona";

            MySqlDataAdapter sda03 = new MySqlDataAdapter("SELECT DISTINCT clasificacion_envio FROM prts_cabecera_portes ORDER BY clasificacion_envio", cnx2.conexion);
            sda03.Fill(tabla_03);
            ComboBox3.DataSource = tabla_03;
            ComboBox3.DisplayMember = "clasificacion_envio";

            // The DataTables hold the rows in memory, so the bound combos keep working after the
            // connection closes.
            cnx2.cerrarConexion();
        }

        // Lee el estado abierto del porte y el horario de entrega en destino antes de mandar el mail
        private void Button1_Click(object sender, EventArgs e)
        {
            if (!cnx.isOpen())
            {
                cnx.abrirConexion();
            }

            string consulta_estado = "SELECT te.tipo_estado FROM prts_estados_porte AS ep\r\nLEFT JOIN prts_tipos_estado AS te ON te.id_tipo_estado = ep.id_tipo_estado\r\nWHERE ep.id_propio = @id_porte AND ep.fecha_fin IS NULL";
            MySqlCommand cmd_estado = new MySqlCommand(consulta_estado, cnx.conexion);
            // The typed text goes in as a string parameter and is not validated first.
            cmd_estado.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            lect = cmd_estado.ExecuteReader();
            // Only rows with fecha_fin NULL, meaning still-open states, match. If several match,
            // the last row read wins.
            while (lect.Read())
            {
                nuevo_estadoTexto = Conversions.ToString(lect["tipo_estado"]);
            }
            lect.Close();

            string consulta_horario = "SELECT er.Horario FROM prts_elementos_ruta AS er\r\nLEFT JOIN prts_ruta AS r ON r.id_ruta = er.id_ruta\r\nWHERE r.id_porte_cabecera = @id_porte AND er.odp = 'Destino'";
            MySqlCommand cmd_horario = new MySqlCommand(consulta_horario, cnx.conexion);
            cmd_horario.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            lect = cmd_horario.ExecuteReader();
            while (lect.Read())
            {
                // A DBNull schedule is turned into null, so the value reaching
                // Conversions.ToString is never DBNull.
                hora_entrega = Conversions.ToString(Interaction.IIf(Information.IsDBNull(lect["Horario"]), null, lect["Horario"]));
            }
            lect.Close();
            // Closed before the mail routine runs, so that routine does not rely on this
            // connection being open.
            cnx.cerrarConexion();

            // Called only after both fields have been refreshed by the queries above.
            mandar_email_solicitado();
        }
    }
}
