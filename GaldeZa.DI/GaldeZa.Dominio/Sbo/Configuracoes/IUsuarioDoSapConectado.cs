namespace GaldeZa.Dominio.Sbo.Configuracoes
{
    /// <summary>O usuário do SAP Business One conectado (OUSR.USERID).</summary>
    public interface IUsuarioDoSapConectado
    {
        int UserId { get; }
    }
}
