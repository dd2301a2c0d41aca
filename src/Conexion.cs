using System.Configuration;
using System.Data;
using MySql.Data.MySqlClient;

namespace SolvirelWebSalidaNueva
{
    /// <summary>
    /// Connection to the portes database, from the "conexion" connection string in App.config.
    /// </summary>
    public class Conexion
    {
        public MySqlConnection conexion = new MySqlConnection(ConfigurationManager.ConnectionStrings["conexion"].ConnectionString);

        public bool isOpen()
        {
            return conexion.State == ConnectionState.Open;
        }

        public void abrirConexion()
        {
            conexion.Open();
        }

        public void cerrarConexion()
        {
            conexion.Close();
        }
    }
}
