/// <summary>
/// Client state shared by the screens: the document to emit, the open register and the signed-in user.
/// </summary>
public class DataManager
{
    public static DataManager Instance = new DataManager();

    public AltaOModificacionDocumentoViewModel documentoAEmitir;
    public Caja CajaActual;
    public Credencial Credenciales;

    public class Caja { public int Id; }

    public class Credencial { public int id; }
}
