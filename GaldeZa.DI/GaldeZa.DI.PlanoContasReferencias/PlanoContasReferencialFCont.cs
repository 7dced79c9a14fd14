namespace GaldeZa.DI.PlanoContasReferencias
{
    /// <summary>O plano de contas referencial do FCont: os campos do plano da ECD, na sua própria tabela.</summary>
    public class PlanoContasReferencialFCont : PlanoContasReferencial
    {
        public new struct Definition
        {
            public static readonly string TableName = "PlanoContasReferencialFCont";
        }

        public PlanoContasReferencialFCont()
        {
            TableName = Definition.TableName;
        }

        /// <summary>Grava as contas do arquivo no plano referencial do FCont; com remove, as contas que a tabela tinha saem antes.</summary>
        public new static void AddByFile(string fileName, bool remove) => Importar<PlanoContasReferencialFCont>(fileName, remove);
    }
}
