/*
 * Carries an entity with several referenced-document query strings, split by document source. As a
 * struct, each assignment or argument pass copies it.
 */
using GaldeZa.DI.Entidades;

namespace GaldeZa.DI.SpedFiscal
{
    public struct ParametrosParaGeracaoDeQuery
    {
        public Entidade Entidade { get; set; }

        public string QueryDocRef { get; set; }

        public string QueryDocRefDocExterno { get; set; }

        public string QueryDocBase { get; set; }

        public string QueryDocRefUserField { get; set; }

        public string QueryDocRefSAPNFCom { get; set; }

        public string QueyDocRefExternoNFCom { get; set; }
    }
}
