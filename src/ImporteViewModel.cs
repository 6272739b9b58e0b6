/// <summary>
/// One amount of a payment.
/// </summary>
public class ImporteViewModel
{
    public int IdTipoPago;
    public decimal Monto;
    public string NumeroComprobante;
}
