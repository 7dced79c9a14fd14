namespace GaldeZa.Dominio.Sbo.Utilizacao
{
    /// <summary>Utilização de documento do SAP Business One (OUSG): código e descrição.</summary>
    public class UtilizacaoDoSap
    {
        public int ID { get; set; }
        public string Usage { get; set; }
    }
}
