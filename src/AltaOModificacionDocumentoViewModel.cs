/*
 * Header data of the document to pay: parties, seller, branch, amounts and an optional due date.
 * Id stays null until it is set, as Ejecutar does with Id 1.
 */
using System;

/// <summary>
/// A document being created or edited.
/// </summary>
public class AltaOModificacionDocumentoViewModel
{
    public int? Id;
    public string RutEmisor, NombreEmisor, RutReceptor, NombreReceptor, GiroEmisor, GiroReceptor,
        ComunaEmisor, ComunaReceptor, CiudadEmisor, CiudadReceptor, DireccionEmisor, DireccionReceptor,
        EmailEmisor, EmailReceptor, TelefonoEmisor, TelefonoReceptor, NombreVendedor, Comentarios;
    public int IdVendedor, IdSucursal;
    public decimal Neto, Iva, Total;
    public DateTime? FechaVencimiento;
}
