/*
 * Builds the GIATO text export: the constructor adds one block sharing the given store, and
 * CreateFile loads that store's movements before the base writes the file.
 */
namespace GaldeZa.DI.GIA.GiaTO
{
    public class ArquivoGiaTo : Sped.Arquivo
    {
        private readonly IGiaToStore _parametroGiaSt;

        public ArquivoGiaTo(IGiaToStore parametro) : base("GIATO", true)
        {
            if (parametro == null)
            {
                throw new System.ArgumentNullException(nameof(parametro), "Parâmetro não pode ser nulo");
            }
            AddBloco(new BlocoGiaTo(parametro, this));
            _parametroGiaSt = parametro;
        }
        public override string CreateFile(string pPath, string cnpjOrCpf)
        {
            // Called for each file, not at construction.
            _parametroGiaSt.LoadMovimento();
            Ext = "txt";
            return base.CreateFile(pPath, cnpjOrCpf);
        }
    }
}
