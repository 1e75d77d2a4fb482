/*
 * Tests the Activar form by running it for real in a fresh temporary folder per test, with marker
 * files created there beforehand and checked afterwards. Ejecutar drives each run: one timer
 * collects and closes every message box, and a second waits until the form is shown with no box
 * open before running the test's action. Campo reaches the form's private controls through
 * reflection so tests can fill fields and click buttons. Registrar builds on Ejecutar for the
 * registration scenarios, and some tests also query the database named in the application
 * settings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using EvviRel.Properties;
using MySql.Data.MySqlClient;
using Xunit;

// WinForms under Mono wants one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Activar_SYSALIX.Tests
{
    // Each test runs the real form in a working folder of its own: under Mono the code's Windows paths are plain file names there.
    public class ActivarTests : IDisposable
    {
        const string Carpeta = "C:\\ZenleZo\\funcionesc\\";
        static readonly string[] Registros = { "registro.est", "data.est", "rtx.est" };
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the directory that was
        /// current before it switched to the test folder.
        /// </summary>
        readonly string previa = Environment.CurrentDirectory;
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own randomly named
        /// folder.
        /// </summary>
        readonly string trabajo = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ActivarTests()
        {
            Directory.CreateDirectory(trabajo);
            Environment.CurrentDirectory = trabajo;
        }

        public void Dispose()
        {
            // The previous directory is restored before the recursive delete so later tests do not
            // run inside a removed folder.
            Environment.CurrentDirectory = previa;
            Directory.Delete(trabajo, true);
        }

        /// <summary>
        /// Creates an empty file; only its presence matters to the form.
        /// </summary>
        static void Crear(string nombre) => File.WriteAllText(Carpeta + nombre, "");

        /// <summary>
        /// Reads a private instance field by name; a misspelt name makes GetField return null and
        /// the cast or call throw.
        /// </summary>
        static T Campo<T>(Activar form, string nombre) =>
            (T)typeof(Activar).GetField(nombre, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        // Runs a new form in its own message loop as Program.Main does. Every message box is read and closed;
        // `abierto` runs once the form is up with no box open, and the form is closed after it unless it closed itself.
        static List<string> Ejecutar(Action<Activar> abierto)
        {
            var cajas = new List<string>();
            Exception falla = null;
            var form = new Activar();
            // Every visible form other than the one under test is treated as a message box.
            Func<List<Form>> cajasAbiertas = () => Application.OpenForms.Cast<Form>().Where(f => f != form && f.Visible).ToList();
            var cerrarCajas = new Timer { Interval = 50 };
            cerrarCajas.Tick += (s, e) =>
            {
                foreach (var caja in cajasAbiertas())
                {
                    // The box text is read from the box's private msgbox_text field; a visible
                    // form without that field makes GetField return null and this line throw.
                    cajas.Add((string)caja.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caja));
                    caja.Close();
                }
            };
            var empezar = new Timer { Interval = 200 };
            empezar.Tick += (s, e) =>
            {
                // Boxes are closed every 50 ms and this check runs every 200 ms, so a box shown
                // during load is recorded before the action starts.
                if (!form.Visible || cajasAbiertas().Any()) return;
                empezar.Stop();
                // The exception is caught here, not left to escape the timer handler, and is
                // rethrown after the message loop ends.
                try { abierto(form); }
                catch (Exception ex) { falla = ex; }
                // Closing the form ends Application.Run; a form that disposed itself during the
                // action is not touched again.
                if (!form.IsDisposed) form.Close();
            };
            cerrarCajas.Start();
            empezar.Start();
            Application.Run(form);
            cerrarCajas.Dispose();
            empezar.Dispose();
            // Rethrowing through ExceptionDispatchInfo keeps the original stack trace of the
            // failed assertion.
            if (falla != null) ExceptionDispatchInfo.Capture(falla).Throw();
            return cajas;
        }

        [Fact]
        public void SinOpenEstElFormularioSeCierraAlCargar()
        {
            // If the form closes during load, it never becomes visible and the action never runs;
            // if it stays open, the throw fails the test.
            var cajas = Ejecutar(form => throw new Exception("el formulario quedo abierto"));
            Assert.Empty(cajas);
        }

        [Fact]
        public void ConOpenEstAvisaYQuedaAbiertoConSusCampos()
        {
            Crear("open.est");
            var cajas = Ejecutar(form =>
            {
                Assert.True(form.Visible);
                foreach (var campo in new[] { "Usertext", "emailtext", "matrictext", "clavetxt" })
                    Assert.True(Campo<TextBox>(form, campo).Visible);
            });
            Assert.Equal(new[] { "La autentificacion requiere conexion a internet" }, cajas);
        }

        [Fact]
        public void CancelarInstalacionCierraYBorraLosArchivos()
        {
            Crear("open.est");
            foreach (var archivo in Registros) Crear(archivo);
            Ejecutar(form =>
            {
                Campo<Button>(form, "button1").PerformClick();
                Assert.True(form.IsDisposed);
            });
            // An empty array means every file, including open.est and the three registry files,
            // was deleted.
            Assert.Equal(new string[0], Directory.GetFiles(trabajo));
        }

        // Starts the form with the open.est marker, fills the four fields (Matricula as given) and clicks Registrar,
        // which fails here; `despues` checks the form before it closes.
        static List<string> Registrar(string matricula, Action<Activar> despues)
        {
            Crear("open.est");
            return Ejecutar(form =>
            {
                Campo<TextBox>(form, "Usertext").Text = "Ana";
                Campo<TextBox>(form, "emailtext").Text = "ana@correo.example";
                Campo<TextBox>(form, "matrictext").Text = matricula;
                Campo<TextBox>(form, "clavetxt").Text = "clave1";
                Campo<Button>(form, "Registrar").PerformClick();
                Assert.Equal("Instalacion fallida", Campo<ToolStripStatusLabel>(form, "toolStripStatusLabel1").Text);
                despues(form);
            });
        }

        [Fact]
        public void RegistrarConUnCampoVacioPideRellenar()
        {
            var cajas = Registrar("", form => { });
            Assert.Equal("Rellena los formularios", cajas.Last());
        }

        [Fact]
        public void RegistrarSinMatriculaEnElServidorSeRechaza()
        {
            var cajas = Registrar("A0001", form =>
            {
                Assert.Equal(0, Campo<ToolStripProgressBar>(form, "toolStripProgressBar1").Value);
                // Only the marker remains, so no registry file was written; its name still holds
                // the full backslash path.
                Assert.Equal(new[] { Carpeta + "open.est" }, Directory.GetFiles(".").Select(Path.GetFileName));
            });
            Assert.Equal("No tiene permiso para instalar el modulo_Adquiera el producto. Contacto: ventas@proveedor.example", cajas.Last());
            using (var conn = new MySqlConnection(Settings.Default.ConnectionString))
            {
                conn.Open();
                // COUNT(*) comes back from MySQL as a long, hence 0L; this needs the configured
                // server to be reachable.
                Assert.Equal(0L, new MySqlCommand("SELECT COUNT(*) FROM User_gratis", conn).ExecuteScalar());
            }
        }

        [Fact]
        public void RegistrarSinServidorFallaLaInstalacion()
        {
            var original = Settings.Default.ConnectionString;
            // A port value of 1 is appended so the form's connection attempt fails.
            Settings.Default["ConnectionString"] = original + ";Port=1";
            try
            {
                var cajas = Registrar("A0001", form => { });
                // Skip(1) drops the first box, the internet notice shown at startup, and the
                // assertion expects exactly the two connection-error boxes after it.
                Assert.Equal(new[] { "error al conectar con en servidor", "Instalacion Fallida. \r\n No se pudo conectar con el servidor" }, cajas.Skip(1));
            }
            finally
            {
                // Settings.Default is shared by every test, so the original string is restored
                // even when the assertion fails.
                Settings.Default["ConnectionString"] = original;
            }
        }
    }
}
