-- Tablas de la base de datos de portes, con las columnas que usa el programa
CREATE TABLE IF NOT EXISTS asuntos (
  id_asunto INT PRIMARY KEY,
  asunto VARCHAR(100)
);

CREATE TABLE IF NOT EXISTS emails_zimbra (
  id_email INT PRIMARY KEY,
  email VARCHAR(100)
);

CREATE TABLE IF NOT EXISTS empleados (
  cod_empleado INT PRIMARY KEY,
  nombre_completo VARCHAR(100),
  id_email INT
);

CREATE TABLE IF NOT EXISTS prts_contactos_externos (
  id_contacto_externo INT PRIMARY KEY,
  nombre_completo VARCHAR(100),
  telefono VARCHAR(20),
  email VARCHAR(100)
);

CREATE TABLE IF NOT EXISTS lineas_telefonicas (
  id_linea INT PRIMARY KEY,
  num_largo VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS historico_lineas_empleados (
  id_empleado INT,
  id_linea INT,
  f_inicio DATE
);

CREATE TABLE IF NOT EXISTS delegaciones (
  id_delegacion INT PRIMARY KEY,
  cod_delegacion VARCHAR(10),
  delegacion VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS prts_direcciones_envio (
  id_direccionDelegacion INT PRIMARY KEY,
  id_delegacion INT,
  nombre_direccion VARCHAR(100),
  calle VARCHAR(100),
  numero VARCHAR(10),
  escalera VARCHAR(10),
  puerta VARCHAR(10),
  cod_postal VARCHAR(10),
  localidad VARCHAR(50),
  provincia VARCHAR(50),
  pais VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS prts_cabecera_portes (
  id_propio INT,
  revision_porte INT,
  solicitante INT,
  id_asunto INT,
  clasificacion_envio VARCHAR(50),
  palabra_clave VARCHAR(50),
  PRIMARY KEY (id_propio, revision_porte)
);

CREATE TABLE IF NOT EXISTS prts_ruta (
  id_ruta INT PRIMARY KEY,
  id_porte_cabecera INT,
  Fecha_salida DATETIME,
  Fecha_entrada DATETIME,
  camion VARCHAR(50),
  observaciones VARCHAR(255)
);

CREATE TABLE IF NOT EXISTS prts_elementos_ruta (
  id_ruta INT,
  odp VARCHAR(10),
  Persona_contacto INT,
  Fecha_llegada DATETIME,
  Horario VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS prts_bultos (
  id_bulto INT AUTO_INCREMENT PRIMARY KEY,
  id_porte_cabecera INT,
  id_ruta INT,
  orden_bulto INT,
  Origen INT,
  Destino INT,
  PersonaDestino VARCHAR(100),
  peso DECIMAL(10,2),
  largo INT,
  alto INT,
  ancho INT,
  tipo_bulto VARCHAR(50),
  apilable TINYINT,
  fragil TINYINT,
  documentacion TINYINT,
  paletizado TINYINT,
  clasificacion VARCHAR(50),
  medios_carga VARCHAR(100),
  medios_descarga VARCHAR(100)
);

CREATE TABLE IF NOT EXISTS prts_datos_porte (
  id_porte_cabecera INT,
  revision_porte INT,
  id_ruta INT,
  entrega_agencia VARCHAR(100),
  entrega_servicio VARCHAR(100)
);

CREATE TABLE IF NOT EXISTS prts_tipos_estado (
  id_tipo_estado INT PRIMARY KEY,
  tipo_estado VARCHAR(50)
);

CREATE TABLE IF NOT EXISTS prts_estados_porte (
  id_propio INT,
  id_tipo_estado INT,
  cod_empleado INT,
  fecha_inicio DATETIME,
  fecha_fin DATETIME
);

CREATE TABLE IF NOT EXISTS uploads (
  id_upload INT PRIMARY KEY,
  nombre_fichero VARCHAR(255),
  extension VARCHAR(10)
);

CREATE TABLE IF NOT EXISTS prts_uploads_portes (
  id_propio INT,
  id_upload INT
);
