using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using MySql.Data.MySqlClient;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.IO;
using EvviRel.Properties;
using System.Net.Mail;

namespace Activar_SYSALIX
{
    /// <summary>
    /// Shared state between the click handler and the close handler. estado decides, when the form
    /// closes, whether the activation files are promoted or deleted.
    /// </summary>
    static class Globales
    {
        //aqui declaro las variables globales
        public static string direccion;
        public static string archivo;
        public static string estado;

        /// <summary>
        /// Resets all three fields to empty strings. Before that they are null, and in either case
        /// estado differs from "Correcto".
        /// </summary>
        public static void Inicializar()
        {
            //variables nodos
            direccion = "";
            archivo = "";
            estado = "";
        }
    }
    public partial class Activar : Form
    {
        //este metodo declara qye proceso buscar
        string procName = "Acad";//aqui se cambia el ejecutable 
        //aqui declaramos la variable que estara buscando el proceso
        Process[] processes;
        
        
        //este es un contructor de la clase y esta vinculando los metodos
        public Activar()
        {
            // The close handler is attached here so it runs however the form closes, whether by
            // the Cancel button or by the success paths.
            InitializeComponent();
            //vinculando metodo
            this.FormClosed += new FormClosedEventHandler(Activar_FormClosed);

        }
        //este metodo se activa con la carga del formulario
        private void Activar_Load(object sender, EventArgs e)
        {

            //verifica si se aplico el programa y si ya paso la fecha de validez 
            if (File.Exists("C:\\ZenleZo\\funcionesc\\open.est")==true)
            {
                // open.est marks an activation as pending. The close handler deletes it on success
                // and on failure alike.
                MessageBox.Show("La autentificacion requiere conexion a internet");
                
            }
            else
            {
                // Without the marker the application exits before the form can be used.
                Application.Exit();
            }
        }
        //este metodo realiza toda la instalacion
        private void Registrar_Click(object sender, EventArgs e)
        {
            //aqui asignamos las variables para la comparacion
            string usera;
            // MM/dd/yy always gives eight characters, with two-digit fields at positions 0, 3 and
            // 6. converfechaa relies on those positions, not on the separator, which follows the
            // current culture.
            string date = DateTime.Now.ToString("MM/dd/yy");
            string resultado;
            //aqui ocupo quitar la parte la hora ya que me crea conflicto la fecha junto la hora
            //solo ocupo la fecha 
            resultado = date.Substring(0, 8);
            //aqui una llama al metodo para convertir la fecha a numero
            date =Convert.ToString( converfechaa(resultado));

            //aqui se verifica si los campos estan vacios o no
            if (Usertext.Text != "" & emailtext.Text != "" & matrictext.Text != "" & clavetxt.Text!="")
            {

                //aqui iso la asignacion del nombre del usuario de sesion
                usera = Environment.UserName;
                //aqui se activa el progreso de la barra
                toolStripProgressBar1.Minimum=0;

                toolStripProgressBar1.Maximum=100;
                toolStripProgressBar1.Value = 2;
                processes = Process.GetProcessesByName(procName);
                try
                {
                    // The bar only moves to 5 when at least one process with that name is running;
                    // otherwise it stays at 2.
                    foreach (Process proc in processes)
                    {
                        toolStripProgressBar1.Value = 5;
                    }
                }
                catch(NullReferenceException)
                {    }
                
                //aqui iniciamos a declarar variables para recabar informacion de la maquina donde se esta corriendo la app
                
                string hostname = System.Net.Dns.GetHostName();
                System.OperatingSystem so = Environment.OSVersion;
                string pce = Environment.MachineName;
                string ip = "?";
                IPHostEntry host;
                host = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());

                // Every IPv4 address overwrites ip, so the last one in AddressList is recorded. ip
                // stays "?" when the host has none.
                foreach (IPAddress ipadre in host.AddressList)
                {
                    if (ipadre.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ip = ipadre.ToString();

                    }
                }

                //aqui conectamos con la base de datos del cliente
                MySqlDataAdapter MyDA = new MySqlDataAdapter();
                MySqlDataAdapter MyDA2 = new MySqlDataAdapter();
                DataSet DS = new DataSet();
                DataSet DS2 = new DataSet();
                MySqlConnection conn = null;
                // Read from the application settings, so a value in the config file takes
                // precedence over the compiled default.
                string myConnectionString = Settings.Default.ConnectionString;
                //inicializamos la conexion
                conn = new MySqlConnection(myConnectionString);
                // A failed Open only shows a message. The query in finally still runs, and any
                // failure there is reported by the bare catch below.
                try
                {
                    //abrimos la conexion y aqui checamos que este conectado//aumentamos la barra de progreso
                    conn.Open();
                    toolStripProgressBar1.Value = 20;
                }
                catch (MySqlException)
                {
                    //aqui manda el mensaje de la falacia de la conexion
                    MessageBox.Show("error al conectar con en servidor");
                }
                finally
                {
                    //creamos la sentencia sql que nos devuelve el registro del usuario que se esta creando
                    try
                    {
                        MySqlCommand cmd = new MySqlCommand("SELECT * FROM Matriculas WHERE Nombre= @nombre and Matricula= @matricula and email= @email and clave= @clave", conn);
                        cmd.Parameters.AddWithValue("@nombre", Usertext.Text);
                        cmd.Parameters.AddWithValue("@matricula", matrictext.Text);
                        cmd.Parameters.AddWithValue("@email", emailtext.Text);
                        cmd.Parameters.AddWithValue("@clave", clavetxt.Text);
                        MyDA.SelectCommand = cmd;
                        MyDA.Fill(DS);

                        //aqui verificamos si el usuario esta dado de alta en el servidor
                        MyDA.Fill(DS);
                        // Only whether any row came back matters: i is -1 exactly when the table
                        // has no rows.
                        int i = DS.Tables[0].Rows.Count - 1;
                        toolStripProgressBar1.Value = 40;
                        // No Matriculas row matching all four fields means the entered data is not
                        // enrolled. Nothing is written to disk in this case.
                        if (i == -1)
                        {
                            //si no es asi damos un mensaje
                            MessageBox.Show("No tiene permiso para instalar el modulo_Adquiera el producto. Contacto: ventas@proveedor.example");
                            toolStripProgressBar1.Value = 0;
                            toolStripStatusLabel1.Text = "Instalacion fallida";
                            toolStripProgressBar1.Value = 0;

                        }
                        else
                        {
                            //rectificamos que el usuario este dado de alta como un registro nuevo, para que solo se confirme el primer registro
                            //es que en algunas computadoras, existen usuarios constantes con el mismo usuario y no permite, otraves de esta manera
                            //aparceia que el usuario ya estaba registrado
                            cmd = new MySqlCommand("SELECT * FROM User_gratis WHERE Nombre= @nombre and email= @email and user_name= @usuario", conn);
                            cmd.Parameters.AddWithValue("@nombre", Usertext.Text);
                            cmd.Parameters.AddWithValue("@email", emailtext.Text);
                            cmd.Parameters.AddWithValue("@usuario", usera);
                            MyDA2.SelectCommand = cmd;
                            MyDA2.Fill(DS2);
                            MyDA2.Fill(DS2);
                            // The connection is closed after the lookups so each write branch can
                            // call Open again. Open on a connection that is already open throws.
                            conn.Close();
                            // A User_gratis row for this name, email and Windows user name marks
                            // an earlier activation on this account and leads to the
                            // re-authentication branch.
                            i = DS2.Tables[0].Rows.Count - 1;
                            //aqui verificamos si el registro esta en la base de datos 
                            if (i == -1)
                            {//si el usuario no esta registrado la base se habilita para su uso                              
                                //abrimos el archivo de registro
                                FileStream objfilestreamws;
                                //aqui escribimos la información necesaria del usuario unicamente
                                objfilestreamws = new System.IO.FileStream("C:\\ZenleZo\\funcionesc\\registro.est", FileMode.OpenOrCreate, FileAccess.Write);
                                
                                //creamos la variable para escribir en el archivo
                                System.IO.StreamWriter w;
                                //aqui inicializamos la variable
                                w = new StreamWriter(objfilestreamws);
                                //aqui escribimos los datos que contendra nuestro archivo
                                w.WriteLine(resultado);
                                // Together with the date above, registro.est holds date, Windows
                                // user, host name and OS version. The re-authentication branch
                                // reads it back by position, so the order must not change.
                                w.WriteLine(usera);
                                w.WriteLine(hostname);
                                w.WriteLine(so.VersionString);
                                w.Close();
                                //aqui abrimos el segundo archivo el cual contiene la fecha que tiene 
                                //validez 
                                objfilestreamws = new System.IO.FileStream("C:\\ZenleZo\\funcionesc\\data.est", FileMode.OpenOrCreate, FileAccess.Write);
                               
                                // data.est holds the date followed by three counters starting at
                                // 0. Its fourth line is read back later as valida.
                                w = new StreamWriter(objfilestreamws);
                                //aqui escribimos la fecha actual
                                w.WriteLine(resultado);
                                //validez
                                w.WriteLine("0");
                                //dias de apertura
                                w.WriteLine("0");
                                w.WriteLine("0");
                                w.Close();
                                //aqui generamos el archivo rtx con los datos del usuario
                                objfilestreamws = new System.IO.FileStream("C:\\ZenleZo\\funcionesc\\rtx.est", FileMode.OpenOrCreate, FileAccess.Write);
                                
                                // rtx.est holds date, name, email and IP. Its second line is
                                // compared with the typed name on re-authentication.
                                w = new StreamWriter(objfilestreamws);
                                w.WriteLine(resultado);
                                w.WriteLine(Usertext.Text);
                                w.WriteLine(emailtext.Text);
                                w.WriteLine(ip);
                                w.Close();
                                //CONFIRMA REGISTRO
                                //conectamos con el usuario que nos da todos los permisos
                                conn.Open();
                                //ingesamos el dato de que el servicio fue habilitado
                                cmd = new MySqlCommand("UPDATE Matriculas Set status = 'activo' WHERE Nombre= @nombre and Matricula= @matricula and email= @email and clave= @clave", conn);
                                cmd.Parameters.AddWithValue("@nombre", Usertext.Text);
                                cmd.Parameters.AddWithValue("@matricula", matrictext.Text);
                                cmd.Parameters.AddWithValue("@email", emailtext.Text);
                                cmd.Parameters.AddWithValue("@clave", clavetxt.Text);
                                // Marks the enrolment row active, using the same four-field match
                                // as the lookup.
                                cmd.ExecuteNonQuery();
                                //ingresamos los datos donde se guardara el registro del cliente, ademas de su IP y nombre del equipo
                                cmd = new MySqlCommand("INSERT INTO User_gratis VALUES (@nombre, @email, @fechacrea, @fecha, '0', @ip, @so, @pce, @host, @usuario)", conn);
                                // VALUES is positional, so the ten values must stay in the table's
                                // column order. On a first registration fechacrea and fecha both
                                // get today's date.
                                cmd.Parameters.AddWithValue("@nombre", Usertext.Text);
                                cmd.Parameters.AddWithValue("@email", emailtext.Text);
                                cmd.Parameters.AddWithValue("@fechacrea", resultado);
                                cmd.Parameters.AddWithValue("@fecha", resultado);
                                cmd.Parameters.AddWithValue("@ip", ip);
                                cmd.Parameters.AddWithValue("@so", System.Convert.ToString(so));
                                cmd.Parameters.AddWithValue("@pce", pce);
                                cmd.Parameters.AddWithValue("@host", hostname);
                                cmd.Parameters.AddWithValue("@usuario", usera);
                                cmd.ExecuteNonQuery();
                                //aumentamos la barra de progreso
                                toolStripProgressBar1.Value = 100;
                                //creamos el mensaje de que el usuario fue registrado
                                MessageBox.Show("Registro Exitoso....Nuevo usuario registrado");
                                //esta variable se utiliza para fines de cerrar el programa_No me without
                                Globales.estado = "Correcto";
                                // estado was set before Close, so the close handler moves the
                                // files up to C:\ZenleZo instead of deleting them.
                                toolStripStatusLabel1.Text = "Finalizando";
                                //salimos del programa
                                this.Close();
                            }
                            else
                            {//aqui si el usuario ya fue registrado se vuelve a conectar a la base para reautentificar que el usuario
                             //este dado de alta .
                                //este de abajo es un bloque donde se repite los datos 
                                FileStream objfilestreamws;

                                StreamReader objstreamreaderws;

                                // OpenOrCreate creates a missing file empty. ReadLine then returns
                                // null, converfechaa throws on the null date, and the bare catch
                                // reports the failure.
                                objfilestreamws = new System.IO.FileStream("C:\\ZenleZo\\funcionesc\\registro.est", FileMode.OpenOrCreate, FileAccess.Read);
                                objstreamreaderws = new StreamReader(objfilestreamws);
                               
                                string fechacrea = objstreamreaderws.ReadLine();
                               
                                objstreamreaderws.ReadLine();
                                
                                string harware = objstreamreaderws.ReadLine();
                                
                                objstreamreaderws.ReadLine();
                                objstreamreaderws.Close();
                                objfilestreamws = new System.IO.FileStream("C:\\ZenleZo\\funcionesc\\data.est", FileMode.OpenOrCreate, FileAccess.Read);
                                objstreamreaderws = new StreamReader(objfilestreamws);
                                objstreamreaderws.ReadLine();
                               
                                objstreamreaderws.ReadLine();
                                objstreamreaderws.ReadLine();
                                // Fourth line of data.est. It is null if the file is shorter,
                                // which is why it is sent as valida ?? "".
                                string valida = objstreamreaderws.ReadLine();
                                objstreamreaderws.Close();
                                objfilestreamws = new System.IO.FileStream("C:\\ZenleZo\\funcionesc\\rtx.est", FileMode.OpenOrCreate, FileAccess.Read);
                                objstreamreaderws = new StreamReader(objfilestreamws);
                                objstreamreaderws.ReadLine();
                                // Second line of rtx.est: the name stored at the first
                                // registration.
                                string namea = objstreamreaderws.ReadLine();
                                objstreamreaderws.ReadLine();
                                objstreamreaderws.ReadLine();
                                objstreamreaderws.Close();
                                toolStripProgressBar1.Value = 80;
                                //aqui comparamos las fechas de ambos regitros, si la diferencia es menor al periodo permitido
                                //y coinciden equipo y nombre entonces permitimos que acceda a todos las funciones
                                int dfecha;
                                // Difference of two converfechaa day counts. For example, first
                                // registered 01/10/24 (41 + 8760) and now 07/12/24 (229 + 8760)
                                // gives 188, which fails the 185 limit.
                                dfecha = converfechaa(resultado) - converfechaa(fechacrea);
                                // All three must hold: inside the window, the same host name as
                                // stored, and the same typed name.
                                if (dfecha < 185 & hostname == harware & Usertext.Text == namea)
                                {
                                    System.IO.StreamWriter w;
                                    // The first line keeps fechacrea rather than today, so the
                                    // window keeps counting from the first registration. A fifth
                                    // line adds the elapsed days.
                                    objfilestreamws = new System.IO.FileStream("C:\\ZenleZo\\funcionesc\\registro.est", FileMode.OpenOrCreate, FileAccess.Write);
                                   
                                    w = new StreamWriter(objfilestreamws);
                                    //aqui conservamos la fecha de actualizacion de la aplicacion para mantener el periodo de uso que le habiamos otorgado
                                    w.WriteLine(fechacrea);
                                    w.WriteLine(usera);
                                    w.WriteLine(hostname);
                                    w.WriteLine(so);
                                    //aquni compara fechas
                                    w.WriteLine(dfecha);
                                    w.Close();
                                    objfilestreamws = new System.IO.FileStream("C:\\ZenleZo\\funcionesc\\data.est", FileMode.OpenOrCreate, FileAccess.Write);
                                  
                                    w = new StreamWriter(objfilestreamws);
                                    // data.est gets today's date, 0, the elapsed days, then valida
                                    // carried over unchanged.
                                    w.WriteLine(resultado);
                                    w.WriteLine("0");
                                    w.WriteLine(dfecha);
                                    w.WriteLine(valida);
                                    w.Close();
                                    objfilestreamws = new System.IO.FileStream("C:\\ZenleZo\\funcionesc\\rtx.est", FileMode.OpenOrCreate, FileAccess.Write);
                                    
                                    w = new StreamWriter(objfilestreamws);
                                    w.WriteLine(resultado);
                                    w.WriteLine(Usertext.Text);
                                    w.WriteLine(emailtext.Text);
                                    w.WriteLine(ip);
                                    w.Close();
                                    //aqui subimos los datos al servidor
                                    toolStripProgressBar1.Value = 100;

                                    // Each successful re-authentication adds another User_gratis
                                    // row rather than updating the existing one. Column order
                                    // rules are the same as for the first insert.
                                    cmd = new MySqlCommand("INSERT INTO User_gratis VALUES(@nombre, @email, @fechacrea, @fecha, @valida, @ip, @so, @pce, @host, @usuario)", conn);
                                    cmd.Parameters.AddWithValue("@nombre", Usertext.Text);
                                    cmd.Parameters.AddWithValue("@email", emailtext.Text);
                                    cmd.Parameters.AddWithValue("@fechacrea", fechacrea);
                                    cmd.Parameters.AddWithValue("@fecha", resultado);
                                    cmd.Parameters.AddWithValue("@valida", valida ?? "");
                                    cmd.Parameters.AddWithValue("@ip", ip);
                                    cmd.Parameters.AddWithValue("@so", Convert.ToString(so));
                                    cmd.Parameters.AddWithValue("@pce", pce);
                                    cmd.Parameters.AddWithValue("@host", hostname);
                                    cmd.Parameters.AddWithValue("@usuario", usera);
                                    // Opened again because the connection was closed after the
                                    // lookups.
                                    conn.Open();
                                    cmd.ExecuteNonQuery();
                                    conn.Close();
                                    //damos mensaje de que todo va bien
                                    MessageBox.Show("Usuario Autentificado");
                                    //esta variable se utiliza para fines de cerrar el programa_No me without
                                    Globales.estado = "Correcto";
                                    toolStripStatusLabel1.Text = "Finalizando";
                                    //salimos del programa
                                    this.Close();
                                }
                                else
                                {
                                    //aqui indicamos que su periodo de uso termino y no puede ingresar mas,al mismo tiempo verifica que el
                                    //hardware de esta maquina coincida con la del registro y que usuario tambien coincida con el registro
                                    MessageBox.Show("Su periodo de registro expiro o algun parametro introduciodo no concuerda con los anteriores");                         

                                }

                            }
                        }
                    }
                    catch
                    {
                        //si hay algun error en el programa vera este mensaje de falla de instalacion
                        MessageBox.Show("Instalacion Fallida. \r\n No se pudo conectar con el servidor");
                        // Any exception between the first query and the last write ends here,
                        // including after some files were already written.
                        toolStripProgressBar1.Value = 0;

                        toolStripStatusLabel1.Text = "Instalacion fallida";

                    }
                }
                
            }
            else
            {
                // Reached when any of the four fields is empty. Whitespace-only text counts as
                // filled.
                MessageBox.Show("Rellena los formularios");
                toolStripProgressBar1.Value = 0;
                toolStripStatusLabel1.Text = "Instalacion fallida";
            }
            
            

        }
        //aqui cancelamos la instalacion
        private void button1_Click(object sender, EventArgs e)
        {
            // Closing without success leaves estado unset, so the close handler deletes the
            // activation files.
            this.Close();

        }
        //aqui mandamos un correo de confirmacion donde se el expresa al ciente que ya puede instalar
        void mandarconfirm1(string correo, string nombre)
        {
            // Sends a plain-text message with SSL on port 2525. Send is synchronous, and any
            // SmtpException propagates to the caller.
            String origen = "soporte@proveedor.example";
            string receptor = correo;
            string mensaje = "Gracias por adquirir nuestro producto";
            string asunto = "Ha instalado ZenleZo";

            MailMessage mail = new MailMessage(origen, receptor, asunto, mensaje);

            SmtpClient cliente = new SmtpClient("203.0.113.10", 2525);
            mail.IsBodyHtml = false;
            cliente.EnableSsl = true;
            cliente.UseDefaultCredentials = false;
            cliente.Port = 2525;
            cliente.Credentials = new System.Net.NetworkCredential("soporte@proveedor.example", "CONTRASENA_SMTP");

            cliente.Send(mail);
        }
        //esta funcion convierte la fecha en dias, para poder hacer la comparacion de fechas
        private int converfechaa(string fechavere) {
            // Turns MM?dd?yy into a day count using 31-day months and 365-day years. For example,
            // 03/15/24 gives 15 + 93 + 8760 = 8868. It expects digits at positions 0–1, 3–4 and
            // 6–7. A shorter string throws ArgumentOutOfRangeException, null throws
            // NullReferenceException, and non-digits throw FormatException.
            string dia, mes, anio;
            int diac, mesc, aniov, resultado;

            mes = fechavere.Substring(0, 2);
            dia = fechavere.Substring(3, 2);
            anio = fechavere.Substring(6, 2);

            diac = Convert.ToInt16(dia);
            mesc = Convert.ToInt16(mes);
            mesc = mesc * 31;

            aniov = Convert.ToInt16(anio);
            aniov = aniov * 365;
            resultado=diac + mesc + aniov;

            return resultado;
        }
        //esta funcion se ejecuta al cerrar el formulario y mueve o elimina los archivos de registro
        void Activar_FormClosed(Object sender, FormClosedEventArgs e)
        {
            toolStripStatusLabel1.Text = "Finalizando";

            // On success, registro.est, data.est and rtx.est are copied from funcionesc to
            // C:\ZenleZo, and open.est is removed.
            if (Globales.estado == "Correcto")
            {
                //eli,inamos y movemos archivos de la carpeta de iniciación a la carpeta de Climex
                if (File.Exists("C:\\ZenleZo\\funcionesc\\open.est") == true)
                {
                    FileInfo m = new FileInfo("C:\\ZenleZo\\funcionesc\\open.est");
                    m.Delete();

                }
                if (File.Exists("C:\\ZenleZo\\funcionesc\\registro.est") == true)
                {
                    FileInfo m = new FileInfo("C:\\ZenleZo\\funcionesc\\registro.est");
                    // Overwrite true replaces a copy left by an earlier activation. The source is
                    // deleted only after the copy succeeds.
                    m.CopyTo("C:\\ZenleZo\\registro.est", true);

                    m.Delete();

                }
                if (File.Exists("C:\\ZenleZo\\funcionesc\\data.est") == true)
                {
                    FileInfo m = new FileInfo("C:\\ZenleZo\\funcionesc\\data.est");
                    m.CopyTo("C:\\ZenleZo\\data.est", true);
                    m.Delete();

                }
                if (File.Exists("C:\\ZenleZo\\funcionesc\\rtx.est") == true)
                {
                    FileInfo m = new FileInfo("C:\\ZenleZo\\funcionesc\\rtx.est");
                    m.CopyTo("C:\\ZenleZo\\rtx.est", true);
                    m.Delete();
                }
            }
            else
            {
                //si no paso la autentificacion entonces eliminamos los archivos y salimos de la aplicacion
                FileInfo m = new FileInfo("C:\\ZenleZo\\funcionesc\\rtx.est");
                // FileInfo.Delete does nothing for a missing file, so all four files are removed
                // without checks. Removing open.est makes the tool exit at its next start.
                m.Delete();
                m = new FileInfo("C:\\ZenleZo\\funcionesc\\data.est");
                m.Delete();
                m = new FileInfo("C:\\ZenleZo\\funcionesc\\registro.est");
                m.Delete();
                m = new FileInfo("C:\\ZenleZo\\funcionesc\\open.est");
                m.Delete();
            }
            
        }
       
        
        
        
    }
}
