using System.Globalization;
using TMPro;
using UnityEngine;

/// <summary>
/// A payment row of the payment screen: its type, amount and receipt.
/// </summary>
public class FilaImporte : MonoBehaviour
{
    public TMP_Dropdown tipoPago;
    public TMP_InputField abono;
    public TMP_InputField comprobante;
    public PagoHandler PagoHandler;

    public int GetTipoPago()
    {
        return tipoPago.value + 1;
    }

    /// <summary>
    /// Read in es-CL, as the screen shows amounts; 0 when empty or not a number.
    /// </summary>
    public decimal GetAbono()
    {
        decimal.TryParse(abono.text, NumberStyles.Number, new CultureInfo("es-CL"), out decimal valor);
        return valor;
    }

    public string GetComprovante()
    {
        return comprobante.text;
    }

    public void Remover()
    {
        PagoHandler.RemoverImporte(this);
    }
}
