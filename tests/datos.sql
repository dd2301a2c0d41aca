-- Datos de prueba: porte 1 (Vigo a Madrid, estado 1), porte 2 (estado 6),
-- porte 3 (Coruña y Sines a Coruña, un contacto repetido y dos sin email),
-- porte 4 (solicitante sin email, direcciones sin delegación, fechas y horario vacíos), porte 5 (estado 6 sin agencia)
DELETE FROM asuntos; DELETE FROM emails_zimbra; DELETE FROM empleados; DELETE FROM prts_contactos_externos;
DELETE FROM lineas_telefonicas; DELETE FROM historico_lineas_empleados; DELETE FROM delegaciones;
DELETE FROM prts_direcciones_envio; DELETE FROM prts_cabecera_portes; DELETE FROM prts_ruta;
DELETE FROM prts_elementos_ruta; DELETE FROM prts_bultos; DELETE FROM prts_datos_porte;
DELETE FROM prts_tipos_estado; DELETE FROM prts_estados_porte; DELETE FROM uploads; DELETE FROM prts_uploads_portes;

INSERT INTO asuntos VALUES (1, 'Traslado de bombas'), (2, 'Devolución de material');
INSERT INTO emails_zimbra VALUES (1, 'ana.solicitante@empresa.example'), (2, 'luis.origen@empresa.example'), (3, 'marta.destino@empresa.example');
INSERT INTO empleados VALUES (10, 'Ana Solicitante', 1), (20, 'Luis Origen', 2), (30, 'Marta Destino', 3), (40, 'Pedro Sin Correo', NULL);
INSERT INTO prts_contactos_externos VALUES (1000001, 'Transportes Externos', '981000000', 'externo@transportes.example');
INSERT INTO lineas_telefonicas VALUES (1, '600111222');
INSERT INTO historico_lineas_empleados VALUES (20, 1, '2026-01-01');
INSERT INTO delegaciones VALUES (1, 'VGO', 'Vigo'), (2, 'COR', 'Coruña'), (3, 'SIN', 'Sines'), (4, 'MAD', 'Madrid');
INSERT INTO prts_direcciones_envio VALUES
  (101, 1, 'Almacén Vigo', 'Rúa do Porto', '1', NULL, NULL, '36201', 'Vigo', 'Pontevedra', 'España'),
  (102, 2, 'Almacén Coruña', 'Rúa Real', '2', NULL, NULL, '15003', 'A Coruña', 'A Coruña', 'España'),
  (103, 3, 'Armazém Sines', 'Porto de Sines', '3', NULL, NULL, '7520', 'Sines', 'Setúbal', 'Portugal'),
  (104, 4, 'Almacén Madrid', 'Calle Mayor', '4', 'B', '2', '28013', 'Madrid', 'Madrid', 'España'),
  (105, NULL, 'Cliente Lugo', 'Rúa Nova', '5', NULL, NULL, '27001', 'Lugo', 'Lugo', 'España'),
  (106, NULL, 'Obra Ourense', 'Rúa do Paseo', '6', NULL, NULL, '32005', 'Ourense', 'Ourense', 'España');
INSERT INTO prts_tipos_estado VALUES (1, 'Solicitado'), (6, 'Asignado a agencia');
INSERT INTO uploads VALUES (501, 'albaran', 'txt'), (503, 'plano', 'txt');

INSERT INTO prts_cabecera_portes VALUES (1, 0, 10, 1, 'Urgente', 'bombas');
INSERT INTO prts_ruta VALUES (11, 1, '2026-12-14 08:00', '2026-12-15 10:00', 'Camión 7', 'Cuidado <vidrio>');
INSERT INTO prts_elementos_ruta VALUES (11, 'Origen', 20, '2026-12-14 08:00', '08:00-14:00'), (11, 'Destino', 30, '2026-12-15 10:00', '09:00-13:00');
INSERT INTO prts_bultos (id_porte_cabecera, id_ruta, orden_bulto, Origen, Destino, PersonaDestino, peso, largo, alto, ancho, tipo_bulto)
  VALUES (1, 11, 1, 101, 104, 'Marta Destino', 120.5, 1200, 800, 1000, 'Palet'), (1, 11, 2, 101, 104, 'Marta Destino', 30, 400, 300, 300, 'Caja');
INSERT INTO prts_datos_porte VALUES (1, 0, 11, 'Agencia Norte', 'Exprés');
INSERT INTO prts_estados_porte (id_propio, id_tipo_estado, cod_empleado, fecha_inicio, fecha_fin) VALUES (1, 1, 10, '2026-12-13 09:00', NULL);
INSERT INTO prts_uploads_portes VALUES (1, 501);

INSERT INTO prts_cabecera_portes VALUES (2, 0, 10, 2, 'Normal', 'retorno');
INSERT INTO prts_ruta VALUES (21, 2, '2026-12-16 08:00', '2026-12-17 10:00', NULL, NULL);
INSERT INTO prts_elementos_ruta VALUES (21, 'Origen', 1000001, '2026-12-16 08:00', '08:00-10:00'), (21, 'Destino', 30, '2026-12-17 10:00', '10:00-12:00');
INSERT INTO prts_bultos (id_porte_cabecera, id_ruta, orden_bulto, Origen, Destino, PersonaDestino) VALUES (2, 21, 1, 104, 101, 'Luis Origen');
INSERT INTO prts_datos_porte VALUES (2, 0, 21, 'Agencia Sur', 'Normal');
INSERT INTO prts_estados_porte (id_propio, id_tipo_estado, cod_empleado, fecha_inicio, fecha_fin) VALUES
  (2, 1, 10, '2026-12-10 09:00', '2026-12-11 09:00'), (2, 6, 20, '2026-12-11 09:00', NULL);

INSERT INTO prts_cabecera_portes VALUES (3, 0, 10, 1, 'Urgente', 'tubos');
INSERT INTO prts_ruta VALUES (31, 3, '2026-12-18 08:00', '2026-12-19 10:00', NULL, NULL), (32, 3, '2026-12-18 09:00', '2026-12-19 10:00', NULL, NULL);
INSERT INTO prts_elementos_ruta VALUES (31, 'Origen', 10, '2026-12-18 08:00', '08:00-09:00'), (32, 'Origen', 40, '2026-12-18 09:00', '09:00-10:00'), (31, 'Destino', 40, '2026-12-19 10:00', '10:00-11:00');
INSERT INTO prts_bultos (id_porte_cabecera, id_ruta, orden_bulto, Origen, Destino, PersonaDestino) VALUES (3, 31, 1, 102, 102, 'Pedro Sin Correo'), (3, 32, 2, 103, 102, 'Pedro Sin Correo');
INSERT INTO prts_datos_porte VALUES (3, 0, 31, NULL, NULL);
INSERT INTO prts_estados_porte (id_propio, id_tipo_estado, cod_empleado, fecha_inicio, fecha_fin) VALUES (3, 1, 10, '2026-12-13 09:00', NULL);
INSERT INTO prts_uploads_portes VALUES (3, 503);

INSERT INTO prts_cabecera_portes VALUES (4, 0, 40, 1, 'Normal', 'cliente'), (5, 0, 10, 1, 'Normal', 'agencia');
INSERT INTO prts_ruta VALUES (41, 4, '2026-12-20 08:00', NULL, NULL, NULL);
INSERT INTO prts_elementos_ruta VALUES (41, 'Origen', 20, NULL, '08:00-09:00'), (41, 'Destino', 30, NULL, NULL);
INSERT INTO prts_bultos (id_porte_cabecera, id_ruta, orden_bulto, Origen, Destino, PersonaDestino) VALUES (4, 41, 1, 105, 106, 'Marta Destino');
INSERT INTO prts_datos_porte VALUES (4, 0, 41, NULL, NULL), (5, 0, NULL, NULL, NULL);
INSERT INTO prts_estados_porte (id_propio, id_tipo_estado, cod_empleado, fecha_inicio, fecha_fin) VALUES (4, 1, 40, '2026-12-13 09:00', NULL), (5, 6, 10, '2026-12-13 09:00', NULL);
