-- Registration server's schema, read off the SQL in Registrar_Click. It holds no rows.
CREATE DATABASE IF NOT EXISTS zenlezo_Usuarios;
USE zenlezo_Usuarios;

CREATE TABLE IF NOT EXISTS Matriculas (
    Nombre VARCHAR(100),
    Matricula VARCHAR(50),
    email VARCHAR(100),
    clave VARCHAR(100),
    status VARCHAR(20)
);

CREATE TABLE IF NOT EXISTS User_gratis (
    Nombre VARCHAR(100),
    email VARCHAR(100),
    fechacrea VARCHAR(10),
    fecha VARCHAR(10),
    valida VARCHAR(10),
    ip VARCHAR(45),
    so VARCHAR(200),
    pce VARCHAR(100),
    host VARCHAR(100),
    user_name VARCHAR(100)
);

CREATE USER IF NOT EXISTS 'USUARIO_BD'@'localhost' IDENTIFIED BY 'CONTRASENA_BD';
GRANT SELECT, INSERT, UPDATE ON zenlezo_Usuarios.* TO 'USUARIO_BD'@'localhost';
