/*
 * Runs a payment form for the document held in DataManager.Instance.documentoAEmitir: it spawns
 * rows under importesContent, sums their amounts and shows the total to pay, the amount paid and
 * the pending balance. FormularioDePago resets state, removes old rows and adds one blank row, and
 * each row gets a reference back to this handler. CalcularTotales rebuilds Importes from the rows
 * through RecogerImportes before comparing sums. RegistrarPago calls ValidarPago, which
 * recalculates and copies the document data into a PagoViewModel. It then either sends that model
 * through ApiController or raises the collected warning on the Modal event.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PagoHandler : MonoBehaviour
{
    [SerializeField]
    private TMP_Text OutText;

    /// <summary>
    /// ValidarPago compares the paid amount against this document's Total.
    /// </summary>
    private AltaOModificacionDocumentoViewModel documentoActual;

    /// <summary>
    /// The rows currently on screen. RemoverImporte takes rows out of this list, and
    /// RecogerImportes reads from it.
    /// </summary>
    private List<FilaImporte> ImportesUI = new List<FilaImporte>();
    /// <summary>
    /// Rebuilt from ImportesUI on each RecogerImportes call, so it matches the rows only as of the
    /// last calculation.
    /// </summary>
    private List<ImporteViewModel> Importes = new List<ImporteViewModel>();
    private PagoViewModel Pago = new PagoViewModel();

    [Header("Importes")]
    [Space]
    public TMP_InputField totalAPagarText;
    public TMP_InputField saldoPendienteText;
    [SerializeField]
    private TMP_Text totalAbonadoText;
    public Transform importesContent;
    public FilaImporte filaImporte;
    public Color oddColor;
    public Color evenColor;

    private decimal TotalAPagar = 0;
    private decimal TotalAbonado = 0;
    private decimal SaldoPendiente = 0;

    [Header("Eventos")]
    [Space]
    public GameEventStringSO Modal;


    /// <summary>
    /// Built by ValidarPago with a trailing comma after each message, which RegistrarPago trims
    /// before showing it.
    /// </summary>
    private string warning;



    private void OnEnable()
    {
        ResetValues();
    }

    public void ResetValues()
    {
        // Only the lists are reset here; the FilaImporte objects are not destroyed, which is why
        // FormularioDePago calls LimpiarLista afterwards.
        Importes.Clear();
        ImportesUI.Clear();
        ImportesUI = new List<FilaImporte>();
        documentoActual = new AltaOModificacionDocumentoViewModel();
        Importes = new List<ImporteViewModel>();
        Pago = new PagoViewModel();
        TotalAPagar = 0;
        TotalAbonado = 0;
        SaldoPendiente = 0;
    }

    public void FormularioDePago()
    {
        ResetValues();
        LimpiarLista(importesContent);
        OutText.text = "";

        documentoActual = DataManager.Instance.documentoAEmitir;
        // There are no rows yet at this point, so the amount paid shows 0 and the balance shows 0
        // until CalcularTotales runs.
        TotalAPagar = documentoActual.Total;

        UpdateTotalesText();

        AgregarImporte();




    }

    public void LimpiarLista(Transform content)
    {
        // Starts at index 1, so the first child of the content is kept. Destroy is deferred to the
        // end of the frame, so childCount does not shrink during the loop.
        for (int i = 1; i < content.childCount; i++)
        {
            Destroy(content.GetChild(i).gameObject);
        }
    }

    public void AgregarImporte()
    {
        FilaImporte importe = Instantiate(filaImporte, importesContent);
        importe.PagoHandler = this;
        ImportesUI.Add(importe);



    }

    public void CalcularTotales()
    {
        RecogerImportes();
        // Example: with 10000 to pay, rows summing to 7000 give a balance of 3000 and the
        // "menores" message. Rows summing to 12000 give -2000, which the next branch turns into 0.
        SaldoPendiente = TotalAPagar - TotalAbonado;

        if (TotalAbonado > TotalAPagar)
        {
            OutText.text = "Los importes no puden ser mayores que el Total a Pagar.";
            SaldoPendiente = 0;
        }
        else if (TotalAbonado < TotalAPagar)
        {
            OutText.text = "Los importes no puden ser menores que el Total a Pagar.";
        }
        else if (TotalAbonado == TotalAPagar)
        {
            SaldoPendiente = 0;
            OutText.text = "";
        }

        UpdateTotalesText();
    }

    public void RecogerImportes()
    {
        decimal suma = 0;

        TotalAbonado = 0;
        SaldoPendiente = 0;
        Importes.Clear();

        foreach (var fila in ImportesUI)
        {
            ImporteViewModel importe = new ImporteViewModel();
            importe.IdTipoPago = fila.GetTipoPago();
            importe.Monto = fila.GetAbono();
            importe.NumeroComprobante = fila.GetComprovante();

            Importes.Add(importe);

            suma += fila.GetAbono();
            Debug.Log("Sumatoria" + suma);
        }

        TotalAbonado = suma;

    }

    public void UpdateTotalesText()
    {
        UpdateTotalCopiable();
        UpdateRemanenteCopiable();
        totalAbonadoText.text = TotalAbonado.ToString();

    }

    public void UpdateTotalCopiable()
    {
        // The field is left read-only after each update, with the text written while the flag is
        // off.
        totalAPagarText.readOnly = false;
        totalAPagarText.text = FormatToThousands(TotalAPagar);
        totalAPagarText.readOnly = true;
    }

    public void UpdateRemanenteCopiable()
    {
        saldoPendienteText.readOnly = false;
        saldoPendienteText.text = FormatToThousands(SaldoPendiente);
        saldoPendienteText.readOnly = true;
    }

    public void RemoverImporte(FilaImporte fila)
    {
        // A row that is not in the list is not destroyed, but the totals are still recalculated.
        if (ImportesUI.Contains(fila))
        {
            ImportesUI.Remove(fila);
            Destroy(fila.gameObject);
        }
        CalcularTotales();
    }

    public bool ValidarPago()
    {
        // Refreshes Importes and TotalAbonado from the rows so the checks below use current
        // values.
        CalcularTotales();
        bool valido = true;

        warning = "Revisar los siguientes valores : ";

        if (TotalAbonado != documentoActual.Total)
        {
            warning += " El Total abonado y el Total a Pagar deben coincidir,";
            valido = false;
        }
        else
        {
            // TotalPagado is set only when the sums match. Otherwise it keeps its previous value.
            Pago.TotalPagado = documentoActual.Total;
        }

        if (Importes.Count == 0)
        {
            warning += "Debe agregar y completar al menos un importe,";
            valido = false;
        }
        else
        {
            // Checks the rows rather than Importes and stops at the first empty comprobante, so
            // this message is added at most once.
            foreach (var fila in ImportesUI)
            {
                if (fila.GetComprovante() == "")
                {
                    warning += "Debe ingresar comprobate para el importe,";
                    valido = false;
                    break;
                }
            }
        }


        // Pago is filled even when valido is false. RegistrarPago sends it only when the result is
        // true.
        Pago.Importes = Importes;
        Pago.IdCaja = DataManager.Instance.CajaActual.Id;
        Pago.IdColaborador = DataManager.Instance.Credenciales.id;
        Pago.IdEstadoPago = 2;
        // Id is nullable, so .Value throws InvalidOperationException if the document has no Id.
        Pago.IdDocumento = documentoActual.Id.Value;



        Pago.RutEmisor = documentoActual.RutEmisor;
        Pago.NombreEmisor = documentoActual.NombreEmisor;
        Pago.RutReceptor = documentoActual.RutReceptor;
        Pago.NombreReceptor = documentoActual.NombreReceptor;
        Pago.GiroEmisor = documentoActual.GiroEmisor;
        Pago.GiroReceptor = documentoActual.GiroReceptor;
        Pago.ComunaEmisor = documentoActual.ComunaEmisor;
        Pago.ComunaReceptor = documentoActual.ComunaReceptor;
        Pago.CiudadEmisor = documentoActual.CiudadEmisor;
        Pago.CiudadReceptor = documentoActual.CiudadReceptor;
        Pago.DireccionEmisor = documentoActual.DireccionEmisor;
        Pago.DireccionReceptor = documentoActual.DireccionReceptor;
        Pago.EmailEmisor = documentoActual.EmailEmisor;
        Pago.EmailReceptor = documentoActual.EmailReceptor;
        Pago.TelefonoEmisor = documentoActual.TelefonoEmisor;
        Pago.TelefonoReceptor = documentoActual.TelefonoReceptor;
        Pago.IdVendedor = documentoActual.IdVendedor;
        Pago.NombreVendedor = documentoActual.NombreVendedor;
        Pago.Comentarios = documentoActual.Comentarios;
        Pago.Neto = documentoActual.Neto;
        Pago.IVA = documentoActual.Iva;
        Pago.Total = documentoActual.Total;
        Pago.FechaVencimiento = documentoActual.FechaVencimiento;
        Pago.IdSucursal = documentoActual.IdSucursal;
        Pago.IdTipoDocumento = 6;






        return valido;
    }


    public void RegistrarPago()
    {
        if (ValidarPago())
        {

            ApiController.Instance.RegistrarPagoYActualizarDocumento(Pago);

        }
        else
        {
            // Example: a warning ending in "coincidir," becomes "coincidir." before it is raised
            // on Modal.
            warning = warning.TrimEnd(',') + ".";
            Modal.Raise(warning);
        }
    }

    public void LimpiarTotales()
    {
        // Both fields are left editable until the next UpdateTotalCopiable or
        // UpdateRemanenteCopiable call makes them read-only again.
        totalAPagarText.readOnly = false;
        saldoPendienteText.readOnly = false;
        totalAPagarText.text = "";
        totalAbonadoText.text = "";
        saldoPendienteText.text = "";
    }

    private string FormatToThousands(decimal value)
    {
        // The "N0" format rounds to a whole number and groups thousands with the separator of the
        // es-CL culture.
        return value.ToString("N0", new CultureInfo("es-CL"));
    }


}
