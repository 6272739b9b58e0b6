/*
 * Payment body that ApiController serializes with Newtonsoft, one JSON key per field name. The
 * stub API reads IdDocumento and IdEstadoPago from it.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// The payment of a document, as sent to the API.
/// </summary>
public class PagoViewModel
{
    public List<ImporteViewModel> Importes;
    public int IdCaja, IdColaborador, IdEstadoPago, IdDocumento, IdVendedor, IdSucursal, IdTipoDocumento;
    public string RutEmisor, NombreEmisor, RutReceptor, NombreReceptor, GiroEmisor, GiroReceptor,
        ComunaEmisor, ComunaReceptor, CiudadEmisor, CiudadReceptor, DireccionEmisor, DireccionReceptor,
        EmailEmisor, EmailReceptor, TelefonoEmisor, TelefonoReceptor, NombreVendedor, Comentarios;
    /// <summary>
    /// Newtonsoft writes a whole decimal such as 15000 as 15000.0, which is the form the tests
    /// compare.
    /// </summary>
    public decimal TotalPagado, Neto, IVA, Total;
    public DateTime? FechaVencimiento;
}
