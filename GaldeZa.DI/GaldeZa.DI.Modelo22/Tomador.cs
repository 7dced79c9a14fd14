namespace GaldeZa.DI.Modelo22
{
    /// <summary>O parceiro de negócio a quem a nota modelo 21/22 é emitida (NotaModelo22Servicos.ObterParceiro): os seus documentos fiscais
    /// (OCRD/CRD7), o nome, os telefones e o e-mail para onde vai a nota.</summary>
    public class Tomador
    {
        public Tomador(string cnpj, string inscricaoEntadual, string razaoSocial, string telefone, string email)
        {
            Cnpj = cnpj;
            InscricaoEntadual = inscricaoEntadual;
            RazaoSocial = razaoSocial;
            Telefone = telefone;
            Email = email;
        }

        public string Cnpj { get; }
        public string InscricaoEntadual { get; }
        public string RazaoSocial { get; }
        public string Telefone { get; }
        public string Email { get; }
    }
}
