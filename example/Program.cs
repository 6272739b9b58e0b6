/*
 * Runs the payment screen without the engine. CrearPantalla wires a PagoHandler to stub text
 * fields, one payment row, a console-printing modal event and fixed register and user ids.
 * Ejecutar then replays step words against the screen, and after each step it prints the totals,
 * the row count and the message. The tests reuse both methods.
 */
using System;
using System.Reflection;
using TMPro;
using UnityEngine;

/// <summary>
/// Does the engine's part: builds the payment screen as its scene would and presses the buttons its arguments name.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Ejecutar(CrearPantalla(), args);
    }

    public static PagoHandler CrearPantalla()
    {
        var pantalla = new GameObject().AddComponent<PagoHandler>();
        // Campo only finds non-public fields, so if either name were public or missing, GetField
        // gives null and SetValue throws.
        foreach (var campo in new[] { "OutText", "totalAbonadoText" })
            Campo(campo).SetValue(pantalla, new GameObject().AddComponent<TMP_Text>());
        pantalla.totalAPagarText = new GameObject().AddComponent<TMP_InputField>();
        pantalla.saldoPendienteText = new GameObject().AddComponent<TMP_InputField>();
        pantalla.importesContent = new GameObject().transform;

        // This row becomes child 0 of importesContent, and Ejecutar prints childCount minus one as
        // Filas. Its dropdown and inputs sit on its own GameObject, so the stub's Instantiate
        // copies them rather than sharing them.
        var fila = new GameObject().AddComponent<FilaImporte>();
        fila.transform.SetParent(pantalla.importesContent);
        fila.tipoPago = fila.gameObject.AddComponent<TMP_Dropdown>();
        fila.abono = fila.gameObject.AddComponent<TMP_InputField>();
        fila.comprobante = fila.gameObject.AddComponent<TMP_InputField>();
        pantalla.filaImporte = fila;

        pantalla.Modal = ScriptableObject.CreateInstance<GameEventStringSO>();
        pantalla.Modal.Listeners += texto => Console.WriteLine("Modal: " + texto);
        // The tests expect these values in the payment they inspect, as IdCaja 3 and IdColaborador
        // 7.
        DataManager.Instance.CajaActual = new DataManager.Caja { Id = 3 };
        DataManager.Instance.Credenciales = new DataManager.Credencial { id = 7 };
        return pantalla;
    }

    public static string Texto(PagoHandler pantalla, string campo) => ((TMP_Text)Campo(campo).GetValue(pantalla)).text;

    static FieldInfo Campo(string nombre) => typeof(PagoHandler).GetField(nombre, BindingFlags.Instance | BindingFlags.NonPublic);

    public static void Ejecutar(PagoHandler pantalla, params string[] args)
    {
        var contenido = pantalla.importesContent;
        // Steps move i past their operands with ++i, so a missing operand throws
        // IndexOutOfRangeException.
        for (int i = 0; i < args.Length; i++)
        {
            Console.WriteLine("> " + args[i]);
            switch (args[i])
            {
                case "abrir":
                    // The total is parsed in the current culture, while row amounts are read as
                    // es-CL.
                    DataManager.Instance.documentoAEmitir = new AltaOModificacionDocumentoViewModel { Id = 1, Total = decimal.Parse(args[++i]) };
                    pantalla.FormularioDePago();
                    break;
                case "agregar":
                    pantalla.AgregarImporte();
                    break;
                case "fila":
                    var fila = contenido.GetChild(int.Parse(args[++i])).GetComponent<FilaImporte>();
                    // Types are 1-based here: "fila 2 2 5000 B-2" sets dropdown value 1 on child
                    // 2, and GetTipoPago turns that back into 2.
                    fila.tipoPago.value = int.Parse(args[++i]) - 1;
                    fila.abono.text = args[++i];
                    fila.comprobante.text = args[++i];
                    // The stub fields raise no change events, so totals are recomputed after each
                    // edit.
                    pantalla.CalcularTotales();
                    break;
                case "quitar":
                    contenido.GetChild(int.Parse(args[++i])).GetComponent<FilaImporte>().Remover();
                    break;
                case "pagar":
                    pantalla.RegistrarPago();
                    break;
                case "limpiar":
                    pantalla.LimpiarTotales();
                    break;
                case "categoria":
                    var categoria = new GameObject().AddComponent<PanelCategoria>();
                    categoria.Nombre = categoria.gameObject.AddComponent<TMP_Text>();
                    categoria.SetText(args[++i]);
                    Console.WriteLine("Categoria: " + categoria.Nombre.text);
                    break;
                default:
                    throw new ArgumentException("Paso desconocido: " + args[i]);
            }
            // Destroyed rows leave importesContent only here, so the Filas count below excludes
            // them.
            UnityEngine.Object.EndFrame();
            Console.WriteLine($"Total a pagar: {pantalla.totalAPagarText.text} | Total abonado: {Texto(pantalla, "totalAbonadoText")} | Saldo pendiente: {pantalla.saldoPendienteText.text} | Filas: {contenido.childCount - 1} | {Texto(pantalla, "OutText")}");
        }
    }
}
