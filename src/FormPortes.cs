/*
 * Turns seven DataTables into one HTML mail body: a heading with the new state text, then a
 * captioned, bordered table for each source in a fixed order. comvertToHTML chooses which columns
 * of the general data to hide, and tablaHTML writes a header row and one row per DataRow, skipping
 * those columns in both so cells stay under their headers. Every caption, header and cell goes
 * through WebUtility.HtmlEncode.
 */
using System;
using System.Collections;
using System.Data;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace WindowsApp3
{
    public class FormPortes : Form
    {
        // Direcciones a las que se manda el mail del porte
        public ArrayList destinatarios = new ArrayList();

        /// <summary>
        /// Builds the HTML of the porte mail: the state text as heading and each table with its
        /// caption. Agencia and Servicio are shown only once the state is above 5.
        /// </summary>
        public static string comvertToHTML(DataTable origen, DataTable destino, DataTable bultos, DataTable estados, DataTable generales, DataTable contactosorigen, DataTable contactosdestino, int estado_actual, string nuevo_estadoTexto)
        {
            // Hiding applies to the general data table only. With estado_actual 5, Agencia and
            // Servicio are left out; with 6 the array is empty and every column shows.
            string[] ocultas = estado_actual > 5 ? new string[] { } : new string[] { "Agencia", "Servicio" };
            StringBuilder html = new StringBuilder();
            html.Append("<html><body><h2>" + WebUtility.HtmlEncode(nuevo_estadoTexto) + "</h2>");
            html.Append(tablaHTML("Origen", origen));
            html.Append(tablaHTML("Destino", destino));
            html.Append(tablaHTML("Bultos", bultos));
            html.Append(tablaHTML("Estados", estados));
            html.Append(tablaHTML("Datos generales", generales, ocultas));
            html.Append(tablaHTML("Contactos origen", contactosorigen));
            html.Append(tablaHTML("Contactos destino", contactosdestino));
            html.Append("</body></html>");
            return html.ToString();
        }

        /// <summary>
        /// Column names match exactly and case-sensitively. When no ocultas are passed the array is
        /// empty, IndexOf returns -1 and every column appears.
        /// </summary>
        private static string tablaHTML(string titulo, DataTable tabla, params string[] ocultas)
        {
            StringBuilder html = new StringBuilder("<table border=\"1\"><caption>" + WebUtility.HtmlEncode(titulo) + "</caption><tr>");
            foreach (DataColumn columna in tabla.Columns)
            {
                if (Array.IndexOf(ocultas, columna.ColumnName) < 0)
                {
                    html.Append("<th>" + WebUtility.HtmlEncode(columna.ColumnName) + "</th>");
                }
            }
            html.Append("</tr>");
            foreach (DataRow fila in tabla.Rows)
            {
                html.Append("<tr>");
                foreach (DataColumn columna in tabla.Columns)
                {
                    if (Array.IndexOf(ocultas, columna.ColumnName) < 0)
                    {
                        // A DBNull value prints as an empty cell, and a value such as Cuidado
                        // <vidrio> comes out as Cuidado &lt;vidrio&gt;.
                        html.Append("<td>" + WebUtility.HtmlEncode(fila[columna].ToString()) + "</td>");
                    }
                }
                html.Append("</tr>");
            }
            html.Append("</table>");
            return html.ToString();
        }
    }
}
