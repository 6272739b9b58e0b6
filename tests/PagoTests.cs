/*
 * Drives one shared payment screen through Program.Ejecutar and checks its texts, the row count
 * and what reaches a stub API on port 5091. The static constructor starts that API and points
 * ApiController at it. xUnit runs the tests of one class one after another, so each test begins
 * with "abrir". The tests rely on abrir leaving the first row plus one payment row, as the first
 * test checks.
 */
using System.IO;
using System.Linq;
using Xunit;

public class PagoTests
{
    /// <summary>
    /// This screen is shared, so rows, the message and modal listeners carry over from test to
    /// test.
    /// </summary>
    static readonly PagoHandler pantalla = Program.CrearPantalla();

    static PagoTests()
    {
        ApiSimulada.Iniciar("http://localhost:5091/");
        ApiController.Instance.urlBase = "http://localhost:5091/api/";
    }

    void Totales(string abonado, string saldo, string mensaje)
    {
        // The total paid is expected unformatted and the balance with es-CL thousands dots.
        Assert.Equal(abonado, Program.Texto(pantalla, "totalAbonadoText"));
        Assert.Equal(saldo, pantalla.saldoPendienteText.text);
        Assert.Equal(mensaje, Program.Texto(pantalla, "OutText"));
    }

    [Fact]
    public void AbrirMuestraElTotalYDejaUnaFila()
    {
        Program.Ejecutar(pantalla, "abrir", "1234567", "agregar", "abrir", "1234567");
        Assert.Equal("1.234.567", pantalla.totalAPagarText.text);
        Assert.Equal(2, pantalla.importesContent.childCount);
    }

    [Fact]
    public void TotalesSegunLoAbonado()
    {
        // Row 1 reads "10.000" as 10000 and the empty row 2 as 0. That gives 10000 paid against
        // 15000, so the balance is 5.000. Setting row 2 to 6000 gives 16000 paid, a balance of 0
        // and the message for too much.
        Program.Ejecutar(pantalla, "abrir", "15000", "agregar", "fila", "1", "1", "10.000", "A", "fila", "2", "1", "", "B");
        Totales("10000", "5.000", "Los importes no puden ser menores que el Total a Pagar.");
        Program.Ejecutar(pantalla, "fila", "2", "1", "6000", "B");
        Totales("16000", "0", "Los importes no puden ser mayores que el Total a Pagar.");
        Program.Ejecutar(pantalla, "fila", "2", "1", "5000", "B");
        Totales("15000", "0", "");
    }

    [Fact]
    public void QuitarRecalculaSinLaFila()
    {
        // After removing child 2, only the first row and row 1 remain, so 10000 is paid.
        Program.Ejecutar(pantalla, "abrir", "15000", "agregar", "fila", "1", "1", "10000", "A", "fila", "2", "1", "5000", "B", "quitar", "2");
        Assert.Equal(2, pantalla.importesContent.childCount);
        Totales("10000", "5.000", "Los importes no puden ser menores que el Total a Pagar.");
    }

    [Fact]
    public void PagarEnviaElPagoALaApi()
    {
        // The stub API keeps the last payment, and the test reads it back from there.
        Program.Ejecutar(pantalla, "abrir", "15000", "agregar", "fila", "1", "1", "10000", "A-1", "fila", "2", "2", "5000", "B-2", "pagar");
        var pago = ApiSimulada.Pagos.Last();
        var importes = pago["Importes"].AsArray().Select(i => $"{i["IdTipoPago"]} {i["Monto"]} {i["NumeroComprobante"]}");
        Assert.Equal(new[] { "1 10000.0 A-1", "2 5000.0 B-2" }, importes);
        Assert.Equal("1 3 7 15000.0 6", $"{pago["IdDocumento"]} {pago["IdCaja"]} {pago["IdColaborador"]} {pago["TotalPagado"]} {pago["IdTipoDocumento"]}");
        Assert.Equal(2, ApiSimulada.EstadoDocumentos[1]);
    }

    [Fact]
    public void PagoInvalidoAvisaYNoEnvia()
    {
        string aviso = null;
        // This listener stays on the shared Modal after the test ends.
        pantalla.Modal.Listeners += texto => aviso = texto;
        int enviados = ApiSimulada.Pagos.Count;
        // With no "agregar", the single row that abrir left is the one edited.
        Program.Ejecutar(pantalla, "abrir", "15000", "fila", "1", "1", "10000", "", "pagar");
        Assert.Equal("Revisar los siguientes valores :  El Total abonado y el Total a Pagar deben coincidir,Debe ingresar comprobate para el importe.", aviso);
        Assert.Equal(enviados, ApiSimulada.Pagos.Count);
    }

    [Fact]
    public void LimpiarVaciaLosTotales()
    {
        Program.Ejecutar(pantalla, "abrir", "15000", "limpiar");
        Assert.Equal("", pantalla.totalAPagarText.text + pantalla.saldoPendienteText.text + Program.Texto(pantalla, "totalAbonadoText"));
    }

    [Fact]
    public void CategoriaMuestraSuNombre()
    {
        var salida = new StringWriter();
        // Console output is captured so the printed category line can be checked.
        System.Console.SetOut(salida);
        Program.Ejecutar(pantalla, "categoria", "Bebidas");
        Assert.Contains("Categoria: Bebidas", salida.ToString());
    }
}
