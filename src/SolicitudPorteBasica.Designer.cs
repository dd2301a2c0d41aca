using System;
using System.Data;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using MySql.Data.MySqlClient;

namespace WindowsApp3;

public partial class SolicitudPorteBasica : Form
{
    // Required by the Windows Form Designer
    private System.ComponentModel.IContainer components;

    // NOTE: The following procedure is required by the Windows Form Designer
    // It can be modified using the Windows Form Designer.
    // Do not modify it using the code editor.
    [System.Diagnostics.DebuggerStepThrough()]
    private void InitializeComponent()
    {
        Label1 = new Label();
        TextBox45 = new TextBox();
        Label2 = new Label();
        TextBox46 = new TextBox();
        Label3 = new Label();
        ComboBoxAsuntoDatosGenerales = new ComboBox();
        Label4 = new Label();
        ComboBox13 = new ComboBox();
        Label5 = new Label();
        ComboBox3 = new ComboBox();
        Button1 = new Button();
        SuspendLayout();
        // 
        // Label1
        // 
        Label1.AutoSize = true;
        Label1.Location = new System.Drawing.Point(12, 18);
        Label1.Name = "Label1";
        Label1.Size = new System.Drawing.Size(100, 13);
        Label1.Text = "Porte";
        // 
        // TextBox45
        // 
        TextBox45.Location = new System.Drawing.Point(130, 15);
        TextBox45.Name = "TextBox45";
        TextBox45.Size = new System.Drawing.Size(250, 20);
        // 
        // Label2
        // 
        Label2.AutoSize = true;
        Label2.Location = new System.Drawing.Point(12, 44);
        Label2.Name = "Label2";
        Label2.Size = new System.Drawing.Size(100, 13);
        Label2.Text = "Revisión";
        // 
        // TextBox46
        // 
        TextBox46.Location = new System.Drawing.Point(130, 41);
        TextBox46.Name = "TextBox46";
        TextBox46.Size = new System.Drawing.Size(250, 20);
        TextBox46.Text = "0";
        // 
        // Label3
        // 
        Label3.AutoSize = true;
        Label3.Location = new System.Drawing.Point(12, 70);
        Label3.Name = "Label3";
        Label3.Size = new System.Drawing.Size(100, 13);
        Label3.Text = "Asunto";
        // 
        // ComboBoxAsuntoDatosGenerales
        // 
        ComboBoxAsuntoDatosGenerales.Location = new System.Drawing.Point(130, 67);
        ComboBoxAsuntoDatosGenerales.Name = "ComboBoxAsuntoDatosGenerales";
        ComboBoxAsuntoDatosGenerales.Size = new System.Drawing.Size(250, 20);
        // 
        // Label4
        // 
        Label4.AutoSize = true;
        Label4.Location = new System.Drawing.Point(12, 97);
        Label4.Name = "Label4";
        Label4.Size = new System.Drawing.Size(100, 13);
        Label4.Text = "Persona destino";
        // 
        // ComboBox13
        // 
        ComboBox13.Location = new System.Drawing.Point(130, 94);
        ComboBox13.Name = "ComboBox13";
        ComboBox13.Size = new System.Drawing.Size(250, 20);
        // 
        // Label5
        // 
        Label5.AutoSize = true;
        Label5.Location = new System.Drawing.Point(12, 124);
        Label5.Name = "Label5";
        Label5.Size = new System.Drawing.Size(100, 13);
        Label5.Text = "Clasificación envío";
        // 
        // ComboBox3
        // 
        ComboBox3.Location = new System.Drawing.Point(130, 121);
        ComboBox3.Name = "ComboBox3";
        ComboBox3.Size = new System.Drawing.Size(250, 20);
        // 
        // Button1
        // 
        Button1.Location = new System.Drawing.Point(130, 150);
        Button1.Name = "Button1";
        Button1.Size = new System.Drawing.Size(120, 25);
        Button1.Text = "Enviar solicitud";
        Button1.UseVisualStyleBackColor = true;
        Button1.Click += new EventHandler(Button1_Click);
        // 
        // SolicitudPorteBasica
        // 
        AutoScaleDimensions = new System.Drawing.SizeF(6.0f, 13.0f);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(400, 190);
        Controls.Add(Label1);
        Controls.Add(TextBox45);
        Controls.Add(Label2);
        Controls.Add(TextBox46);
        Controls.Add(Label3);
        Controls.Add(ComboBoxAsuntoDatosGenerales);
        Controls.Add(Label4);
        Controls.Add(ComboBox13);
        Controls.Add(Label5);
        Controls.Add(ComboBox3);
        Controls.Add(Button1);
        Name = "SolicitudPorteBasica";
        Text = "Solicitud de porte";
        ResumeLayout(false);
        PerformLayout();
    }

    internal Label Label1;
    internal TextBox TextBox45;
    internal Label Label2;
    internal TextBox TextBox46;
    internal Label Label3;
    internal ComboBox ComboBoxAsuntoDatosGenerales;
    internal Label Label4;
    internal ComboBox ComboBox13;
    internal Label Label5;
    internal ComboBox ComboBox3;
    internal Button Button1;

    public void mandar_email_solicitado()
    {
        string destinatariosString = null;
        string asuntoMail = null;
        string contenido = null;

        My.MyProject.Forms.FormPortes.destinatarios.Clear();

        try
        {
            if (!cnx.isOpen())
            {
                cnx.abrirConexion();
            }

            string email_logistica = "portes@empresa.example";
            if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(email_logistica))
            {
                My.MyProject.Forms.FormPortes.destinatarios.Add(email_logistica);
            }

            // Obtener el email del solicitante
            string email_solicitante = null;
            string grabar_email = "SELECT\r\n\t\tez.email \r\nFROM\r\nprts_cabecera_portes AS cp\r\n\tLEFT JOIN empleados AS em ON em.cod_empleado = cp.solicitante\r\n\tLEFT JOIN emails_zimbra AS ez ON ez.id_email = em.id_email\r\nWHERE cp.id_propio = @id_porte AND cp.revision_porte= 0";
            MySqlCommand cmd_email = new MySqlCommand(grabar_email, cnx.conexion);
            cmd_email.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            lect = cmd_email.ExecuteReader();
            while (lect.Read())
            {
                email_solicitante = Conversions.ToString(Interaction.IIf(Information.IsDBNull(lect["email"]), null, lect["email"]));
            }
            lect.Close();

            if (email_solicitante != null)
            {
                if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(email_solicitante))
                {
                    My.MyProject.Forms.FormPortes.destinatarios.Add(email_solicitante);
                }
            }

            // Obtener los emails de los trabajadores y delegaciones del origen del porte
            string delegacion = null;
            DataTable tblorigen = new DataTable();
            string grabarorigen = "SELECT\r\n            \tbl.id_ruta,\r\n            \tbl.Origen,\r\n            \tem.nombre_completo,\r\n            \tde.id_delegacion,\r\n                d.cod_delegacion,\r\n            \td.delegacion,\r\n            \tez.email AS emailPorigen,\r\n                er.Fecha_llegada,\r\n            \tCOUNT( bl.id_bulto ) AS ctabultos \r\n            FROM\r\n            \tprts_bultos AS bl\r\n            \tLEFT JOIN prts_direcciones_envio AS de ON de.id_direccionDelegacion = bl.Origen\r\n            \tLEFT JOIN delegaciones AS d ON d.id_delegacion = de.id_delegacion \r\n            \tLEFT JOIN prts_elementos_ruta AS er ON er.id_ruta = bl.id_ruta\r\n            \tLEFT JOIN empleados AS em ON em.cod_empleado = er.Persona_contacto\r\n            \tLEFT JOIN emails_zimbra AS ez ON ez.id_email = em.id_email\r\n\r\n            WHERE\r\n            \tbl.id_porte_cabecera = @id_porte AND er.odp= 'Origen'\r\n            GROUP BY\r\n            \tbl.Origen";
            MySqlDataAdapter sdaorigen = new MySqlDataAdapter(grabarorigen, cnx.conexion);
            sdaorigen.SelectCommand.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            sdaorigen.Fill(tblorigen);
            foreach (DataRow row in tblorigen.Rows)
            {
                string horarecogida = Information.IsDBNull(row["Fecha_llegada"]) ? null : Strings.FormatDateTime(Conversions.ToDate(row["Fecha_llegada"]), DateFormat.ShortDate);
                delegacion = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row["delegacion"]), "", row["delegacion"]));
                if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(row["emailPorigen"]))
                {
                    if (Conversions.ToBoolean(Operators.NotObject(Operators.CompareObjectEqual(Interaction.IIf(Information.IsDBNull(row["emailPorigen"]), "", row["emailPorigen"]), "", false))))
                    {
                        if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(row["emailPorigen"]))
                        {
                            My.MyProject.Forms.FormPortes.destinatarios.Add(row["emailPorigen"]);
                        }
                    }
                }
                if (Operators.CompareString(delegacion, "Coruña", false) == 0)
                {
                    string emailalmacen2 = "almacen.coruna@empresa.example";
                    if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(emailalmacen2))
                    {
                        My.MyProject.Forms.FormPortes.destinatarios.Add(emailalmacen2);
                    }
                }
                else if (Operators.CompareString(delegacion, "Sines", false) == 0)
                {
                    string emailalmacen2 = "armazem.sines@empresa-pt.example";
                    if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(emailalmacen2))
                    {
                        My.MyProject.Forms.FormPortes.destinatarios.Add(emailalmacen2);
                    }
                }
                else if (Operators.CompareString(delegacion, "", false) != 0)
                {
                    string emailalmacen = "almacen.";
                    string emailalmacen2 = emailalmacen + Strings.LCase(delegacion) + "@empresa.example";
                    if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(emailalmacen2))
                    {
                        My.MyProject.Forms.FormPortes.destinatarios.Add(emailalmacen2);
                    }
                }
            }

            // Obtener los emails de los trabajadores y delegaciones del destino del porte
            string delegacion2 = null;
            DataTable tbldestino = new DataTable();
            string grabardestino = "SELECT\r\n            \tbl.id_ruta,\r\n            \tbl.Destino,\r\n            \tbl.PersonaDestino,\r\n            \tde.id_delegacion,\r\n            \td.delegacion,\r\n            \tez.email AS emailPdest,\r\n            \tCOUNT( id_bulto ) AS ctabultos \r\n\r\n            FROM\r\n            \tprts_bultos AS bl\r\n            \tLEFT JOIN prts_ruta AS r ON r.id_ruta = bl.id_ruta\r\n            \tLEFT JOIN prts_direcciones_envio AS de ON de.id_direccionDelegacion = bl.Destino\r\n            \tLEFT JOIN delegaciones AS d ON d.id_delegacion = de.id_delegacion\r\n            \tLEFT JOIN empleados AS em ON em.nombre_completo = bl.PersonaDestino\r\n            \tLEFT JOIN emails_zimbra AS ez ON ez.id_email=em.id_email\r\n            WHERE\r\n            \tbl.id_porte_cabecera = @id_porte \r\n            GROUP BY\r\n            \tbl.Destino";
            MySqlDataAdapter sdadestino = new MySqlDataAdapter(grabardestino, cnx.conexion);
            sdadestino.SelectCommand.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            sdadestino.Fill(tbldestino);
            foreach (DataRow row2 in tbldestino.Rows)
            {
                delegacion2 = Conversions.ToString(Interaction.IIf(Information.IsDBNull(row2["delegacion"]), "", row2["delegacion"]));
                if (Conversions.ToBoolean(Operators.AndObject(Operators.NotObject(Operators.CompareObjectGreater(ComboBox13.SelectedValue, 1000000, false)), Operators.NotObject(Operators.CompareObjectEqual(ComboBox13.SelectedValue, 0, false)))))
                {
                    if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(row2["emailPdest"]))
                    {
                        if (Conversions.ToBoolean(Operators.NotObject(Operators.CompareObjectEqual(Interaction.IIf(Information.IsDBNull(row2["emailPdest"]), "", row2["emailPdest"]), "", false))))
                        {
                            if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(row2["emailPdest"]))
                            {
                                My.MyProject.Forms.FormPortes.destinatarios.Add(row2["emailPdest"]);
                            }
                        }
                    }
                }
                if (Operators.CompareString(delegacion2, "Coruña", false) == 0)
                {
                    string emailalmacen2 = "almacen.coruna@empresa.example";
                    if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(emailalmacen2))
                    {
                        My.MyProject.Forms.FormPortes.destinatarios.Add(emailalmacen2);
                    }
                }
                else if (Operators.CompareString(delegacion2, "Sines", false) == 0)
                {
                    string emailalmacen2 = "armazem.sines@empresa-pt.example";
                    if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(emailalmacen2))
                    {
                        My.MyProject.Forms.FormPortes.destinatarios.Add(emailalmacen2);
                    }
                }
                else if (Operators.CompareString(delegacion2, "", false) != 0)
                {
                    string emailalmacen = "almacen.";
                    string emailalmacen2 = emailalmacen + Strings.LCase(delegacion2) + "@empresa.example";
                    if (!My.MyProject.Forms.FormPortes.destinatarios.Contains(emailalmacen2))
                    {
                        My.MyProject.Forms.FormPortes.destinatarios.Add(emailalmacen2);
                    }
                }
            }

            // Obtener la ruta de los adjuntos a enviar
            if (!cnx.isOpen())
            {
                cnx.abrirConexion();
            }
            DataTable tblupload = new DataTable();
            string consulta_upload = "SELECT up.*, u.* FROM prts_uploads_portes AS up\r\n            LEFT JOIN uploads AS u ON u.id_upload=up.id_upload\r\n            WHERE up.id_propio = @id_porte";
            MySqlDataAdapter sdaupload = new MySqlDataAdapter(consulta_upload, cnx.conexion);
            sdaupload.SelectCommand.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            sdaupload.Fill(tblupload);
            rel_nombre.Clear();
            adjuntos.Clear();
            foreach (DataRow row3 in tblupload.Rows)
            {
                adjuntos.Add(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject("/var/www/html/portalSolvirel/uploads/portes/", row3["id_upload"]), "."), row3["extension"]));
                rel_nombre.Add(row3["id_upload"].ToString(), Operators.ConcatenateObject(Operators.ConcatenateObject(row3["nombre_fichero"], "."), row3["extension"]));
            }
            cnx.cerrarConexion();

            // Obtener los datos del porte antes del envio para el HTML del mail
            Funciones funciones = new Funciones(adjuntos, rel_nombre, System.Net.Mail.MailPriority.High);
            tablaemail.Clear();
            tablaemaildestino.Clear();
            tablaemailorigen.Clear();
            tablaemail.Clear();
            tablaemailestados.Clear();
            tablaemailgenerales.Clear();
            tablaemailcontorigen.Clear();
            tablaemailcontdestino.Clear();
            if (!cnx.isOpen())
            {
                cnx.abrirConexion();
            }

            string consulta1lib = "SELECT \r\nMAX(bl.orden_bulto) AS orden_bulto,\r\nSUM(bl.peso) AS 'Peso(Kg)',\r\nbl.largo AS 'Largo(mm)',\r\nbl.alto AS 'Alto(mm)',\r\nbl.ancho AS 'Ancho(mm)',\r\nbl.tipo_bulto,\r\nbl.apilable,\r\nbl.fragil,\r\nbl.documentacion,\r\nbl.paletizado,\r\nbl.clasificacion,\r\nbl.PersonaDestino\r\nFROM prts_bultos as bl\r\nWHERE bl.id_porte_cabecera = @id_porte";
            MySqlDataAdapter sda1lib = new MySqlDataAdapter(consulta1lib, cnx.conexion);
            sda1lib.SelectCommand.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            sda1lib.Fill(tablaemail);

            string consulta2lib = "SELECT \r\nr.Fecha_salida AS 'Fecha de Recogida',\r\nde_o.nombre_direccion,\r\nbl.medios_carga,\r\nbl.medios_descarga,\r\nr.camion,\r\nr.observaciones,\r\nde_o.calle AS Direccion_de_Recogida,\r\nde_o.numero,\r\nde_o.escalera,\r\nde_o.puerta,\r\nde_o.cod_postal,\r\nde_o.localidad,\r\nde_o.provincia,\r\nde_o.pais\r\nFROM prts_bultos as bl\r\nLEFT JOIN prts_direcciones_envio AS de_o ON de_o.id_direccionDelegacion=bl.Origen\r\nLEFT JOIN prts_ruta AS r ON r.id_ruta=bl.id_ruta\r\nWHERE bl.id_porte_cabecera = @id_porte GROUP BY bl.id_porte_cabecera";
            MySqlDataAdapter sda2lib = new MySqlDataAdapter(consulta2lib, cnx.conexion);
            sda2lib.SelectCommand.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            sda2lib.Fill(tablaemailorigen);

            string consulta3lib = "SELECT \r\nCONCAT(DATE_FORMAT(r.Fecha_entrada,'%d/%m/%Y'), ' ', e.Horario)  AS 'Fecha de Entrega',\r\nde_o.nombre_direccion,\r\nde_o.calle AS Direccion_de_Entrega,\r\nde_o.numero,\r\nde_o.escalera,\r\nde_o.puerta,\r\nde_o.cod_postal,\r\nde_o.localidad,\r\nde_o.provincia,\r\nde_o.pais\r\nFROM prts_bultos as bl\r\nLEFT JOIN prts_direcciones_envio AS de_o ON de_o.id_direccionDelegacion=bl.Destino\r\nLEFT JOIN prts_ruta AS r ON r.id_ruta=bl.id_ruta\r\nLEFT JOIN prts_elementos_ruta AS e ON e.id_ruta=bl.id_ruta AND e.odp='Destino'\r\nLEFT JOIN prts_datos_porte AS dp ON dp.id_ruta=r.id_ruta\r\nWHERE bl.id_porte_cabecera = @id_porte GROUP BY bl.id_porte_cabecera";
            MySqlDataAdapter sda3lib = new MySqlDataAdapter(consulta3lib, cnx.conexion);
            sda3lib.SelectCommand.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            sda3lib.Fill(tablaemaildestino);

            string consulta4lib = "SELECT \r\nte.tipo_estado,\r\nep.fecha_inicio,\r\ne.nombre_completo\r\nFROM prts_estados_porte as ep\r\nLEFT JOIN prts_tipos_estado AS te ON te.id_tipo_estado=ep.id_tipo_estado\r\nLEFT JOIN empleados AS e ON e.cod_empleado=ep.cod_empleado\r\nWHERE ep.id_propio = @id_porte";
            MySqlDataAdapter sda4lib = new MySqlDataAdapter(consulta4lib, cnx.conexion);
            sda4lib.SelectCommand.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            sda4lib.Fill(tablaemailestados);

            string consulta5lib = "SELECT \r\nast.asunto AS Asunto,\r\ncp.clasificacion_envio,\r\ncp.palabra_clave,\r\ndp.entrega_agencia AS Agencia,\r\ndp.entrega_servicio AS Servicio,\r\nCOUNT(b.orden_bulto) AS Total_Bultos\r\nFROM prts_datos_porte as dp\r\nLEFT JOIN prts_cabecera_portes AS cp ON cp.id_propio=dp.id_porte_cabecera AND cp.revision_porte=dp.revision_porte\r\nLEFT JOIN asuntos AS ast ON ast.id_asunto=cp.id_asunto\r\nLEFT JOIN prts_bultos AS b ON b.id_porte_cabecera=dp.id_porte_cabecera\r\nWHERE dp.id_porte_cabecera = @id_porte";
            MySqlDataAdapter sda5lib = new MySqlDataAdapter(consulta5lib, cnx.conexion);
            sda5lib.SelectCommand.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            sda5lib.Fill(tablaemailgenerales);

            string consulta6lib = "SELECT\r\n\tIF(er.Persona_contacto>1000000, ce.nombre_completo, e.nombre_completo) AS Contacto,\r\n\tIF(er.Persona_contacto>1000000, ce.telefono, lt.num_largo) AS Telefono,\r\n\tIF(er.Persona_contacto>1000000, ce.email, ez.email) AS email,\r\n    er.horario AS 'Horario de Recogida'\r\nFROM\r\n\tprts_elementos_ruta AS er\r\n\tLEFT JOIN prts_ruta AS r ON r.id_ruta = er.id_ruta\r\n\tLEFT JOIN empleados AS e ON e.cod_empleado = er.Persona_contacto\r\n    LEFT JOIN prts_contactos_externos AS ce ON ce.id_contacto_externo = er.Persona_contacto\r\n\tLEFT JOIN historico_lineas_empleados AS hle ON hle.id_empleado = e.cod_empleado AND hle.f_inicio = (SELECT MAX(f.f_inicio) FROM historico_lineas_empleados AS f WHERE f.id_empleado=e.cod_empleado)\r\n\tLEFT JOIN lineas_telefonicas AS lt ON lt.id_linea = hle.id_linea\r\n\tLEFT JOIN emails_zimbra AS ez ON ez.id_email = e.id_email \r\nWHERE\r\n\tr.id_porte_cabecera = @id_porte AND er.odp = 'Origen'";
            MySqlDataAdapter sda6lib = new MySqlDataAdapter(consulta6lib, cnx.conexion);
            sda6lib.SelectCommand.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            sda6lib.Fill(tablaemailcontorigen);

            string consulta7lib = "SELECT\r\n\tIF(er.Persona_contacto>1000000, ce.nombre_completo, e.nombre_completo) AS Contacto,\r\n\tIF(er.Persona_contacto>1000000, ce.telefono, lt.num_largo) AS Telefono,\r\n\tIF(er.Persona_contacto>1000000, ce.email, ez.email) AS email,\r\n    er.horario AS 'Horario de Entrega'\r\nFROM\r\n\tprts_elementos_ruta AS er\r\n\tLEFT JOIN prts_ruta AS r ON r.id_ruta = er.id_ruta\r\n\tLEFT JOIN empleados AS e ON e.cod_empleado = er.Persona_contacto\r\n\tLEFT JOIN prts_contactos_externos AS ce ON ce.id_contacto_externo = er.Persona_contacto\r\n\tLEFT JOIN historico_lineas_empleados AS hle ON hle.id_empleado = e.cod_empleado AND hle.f_inicio = (SELECT MAX(f.f_inicio) FROM historico_lineas_empleados AS f WHERE f.id_empleado=e.cod_empleado)\r\n\tLEFT JOIN lineas_telefonicas AS lt ON lt.id_linea = hle.id_linea\r\n\tLEFT JOIN emails_zimbra AS ez ON ez.id_email = e.id_email \r\nWHERE\r\n\tr.id_porte_cabecera = @id_porte AND er.odp = 'Destino'";
            MySqlDataAdapter sda7lib = new MySqlDataAdapter(consulta7lib, cnx.conexion);
            sda7lib.SelectCommand.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            sda7lib.Fill(tablaemailcontdestino);

            // Una vez recibidos todos los datos se une la lista de destinatarios
            destinatariosString = string.Join("; ", My.MyProject.Forms.FormPortes.destinatarios.ToArray());

            if (!cnx.isOpen())
            {
                cnx.abrirConexion();
            }

            // Consulta del estado actual (sin fecha de fin) del porte
            int estado_actual = 0;
            string consulta_estado = "SELECT\r\n\tid_tipo_estado FROM prts_estados_porte \r\n    WHERE id_propio = @id_porte And fecha_fin Is NULL";
            MySqlCommand cmd_estado = new MySqlCommand(consulta_estado, cnx.conexion);
            cmd_estado.Parameters.AddWithValue("@id_porte", TextBox45.Text);
            lect = cmd_estado.ExecuteReader();
            while (lect.Read())
            {
                estado_actual = Conversions.ToInteger(lect["id_tipo_estado"]);
            }
            lect.Close();

            // Si el estado actual del porte es mayor que 5 el asunto incluye la agencia y el servicio solicitado
            if (estado_actual > 5)
            {
                consulta_estado = "SELECT\r\n\tentrega_agencia, entrega_servicio FROM prts_datos_porte \r\n    WHERE id_porte_cabecera = @id_porte And revision_porte = @revision";
                MySqlCommand cmd_agencia = new MySqlCommand(consulta_estado, cnx.conexion);
                cmd_agencia.Parameters.AddWithValue("@id_porte", TextBox45.Text);
                cmd_agencia.Parameters.AddWithValue("@revision", TextBox46.Text);
                lect = cmd_agencia.ExecuteReader();
                string empresa_entregar = null;
                string servicio = null;
                while (lect.Read())
                {
                    empresa_entregar = Conversions.ToString(lect["entrega_agencia"]);
                    servicio = Conversions.ToString(lect["entrega_servicio"]);
                }
                lect.Close();

                // El asunto del mail cambia segun la revision del porte
                if (Operators.CompareString(TextBox46.Text, "0", false) == 0)
                {
                    asuntoMail = " PORTE: " + ComboBoxAsuntoDatosGenerales.Text + " (" + nuevo_estadoTexto + ") " + empresa_entregar + " SERVICIO SOLICITADO " + servicio;
                }
                else
                {
                    asuntoMail = "Rev. " + TextBox46.Text + ". PORTE: " + ComboBoxAsuntoDatosGenerales.Text + " (" + nuevo_estadoTexto + ") " + empresa_entregar + " SERVICIO SOLICITADO " + servicio;
                }
            }
            else
            {
                if (Operators.CompareString(TextBox46.Text, "0", false) == 0)
                {
                    asuntoMail = " PORTE: " + TextBox45.Text + ", " + hora_entrega + ", " + ComboBox3.Text + " (" + nuevo_estadoTexto + ") " + delegacion + " a " + delegacion2;
                }
                else
                {
                    asuntoMail = "Rev. " + TextBox46.Text + ". PORTE: " + TextBox45.Text + ", " + hora_entrega + ", " + ComboBox3.Text + " (" + nuevo_estadoTexto + ") " + delegacion + " a " + delegacion2;
                }
            }

            cnx.cerrarConexion();
            contenido = FormPortes.comvertToHTML(tablaemailorigen, tablaemaildestino, tablaemail, tablaemailestados, tablaemailgenerales, tablaemailcontorigen, tablaemailcontdestino, estado_actual, nuevo_estadoTexto);
            funciones.EnvioMail(destinatariosString, asuntoMail, contenido);

            cnx.cerrarConexion();
        }
        catch (Exception ex)
        {
            ProjectData.SetProjectError(ex);
            cnx.cerrarConexion();
            Interaction.MsgBox("Error numero: " + Information.Err().Number, MsgBoxStyle.OkOnly, Information.Err().Description);
            ProjectData.ClearProjectError();
        }
    }
}
