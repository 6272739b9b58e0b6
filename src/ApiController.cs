/*
 * Sends a payment as JSON to the backend and logs the status code and the body. Any failure is
 * logged instead of thrown.
 */
using System;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Client of the backend API.
/// </summary>
public class ApiController
{
    public static ApiController Instance = new ApiController();

    /// <summary>
    /// Paths are appended directly, so this must end with a slash; the tests point it at port 5091.
    /// </summary>
    public string urlBase = "http://localhost:5080/api/";

    private static readonly HttpClient cliente = new HttpClient();

    public void RegistrarPagoYActualizarDocumento(PagoViewModel pago)
    {
        try
        {
            var cuerpo = new StringContent(JsonConvert.SerializeObject(pago), Encoding.UTF8, "application/json");
            // .Result blocks until the reply arrives and wraps failures in AggregateException,
            // hence GetBaseException in the log.
            var respuesta = cliente.PostAsync(urlBase + "Pago/RegistrarPagoYActualizarDocumento", cuerpo).Result;
            Debug.Log("API " + (int)respuesta.StatusCode + ": " + respuesta.Content.ReadAsStringAsync().Result);
        }
        catch (Exception e)
        {
            Debug.Log("API no disponible: " + e.GetBaseException().Message);
        }
    }
}
