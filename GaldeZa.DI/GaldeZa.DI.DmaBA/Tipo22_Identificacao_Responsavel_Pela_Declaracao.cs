/*
 * Builds record type 22, which carries the rest of the accountant address: district, street
 * number, phone, postal code and municipality. Append loops over every entry in
 * ParametroDmaBa.Contabilistas and writes one line per entry. For example, two configured
 * accountants produce two type-22 lines but only one type-21 line. The field objects are shared
 * across iterations, and each one is overwritten before every AppendLine call.
 */
using GaldeZa.DI.DmaBA.Campos;
using GaldeZa.DI.DmaBA.Settings;
using GaldeZa.DI.Sped;
using GaldeZa.Tipos;

namespace GaldeZa.DI.DmaBA
{
    public class Tipo22_Identificacao_Responsavel_Pela_Declaracao : RegistroDmaBaWithDefaults
    {
        private readonly AlphaDmaBa _bairroLogradouro = new AlphaDmaBa("BAIRRO_LOGRADOURO", 16);
        private readonly NumericoCodigoIdentificacaoDmaBa _numeroLogradouro = new NumericoCodigoIdentificacaoDmaBa("NR_LOGRADOURO", 9, true);
        private readonly NumericoCodigoIdentificacaoDmaBa _nrTelefone = new NumericoCodigoIdentificacaoDmaBa("NR_TELEFONE", 16, true);
        private readonly NumericoCodigoIdentificacaoDmaBa _nrCep = new NumericoCodigoIdentificacaoDmaBa("NR_CEP", 8, true);
        private readonly NumericoCodigoIdentificacaoDmaBa _codigoMunicipio = new NumericoCodigoIdentificacaoDmaBa("COD_MUNICIPIO", 5, true);
        private readonly AlphaDmaBa _descricaoMunicipio = new AlphaDmaBa("DESC_MUNICIPIO", 30);

        public Tipo22_Identificacao_Responsavel_Pela_Declaracao() : base("22")
        {
            AddFields();
        }

        private void AddFields()
        {
            AddField<AlphaDmaBa>(_bairroLogradouro);
            AddField<NumericoCodigoIdentificacaoDmaBa>(_numeroLogradouro);
            AddField<NumericoCodigoIdentificacaoDmaBa>(_nrTelefone);
            AddField<NumericoCodigoIdentificacaoDmaBa>(_nrCep);
            AddField<NumericoCodigoIdentificacaoDmaBa>(_codigoMunicipio);
            AddField<AlphaDmaBa>(_descricaoMunicipio);
        }

        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            // An empty Contabilistas list writes no line here and throws no exception, unlike
            // record 21.
            foreach (var contabilista in ParametroDmaBa.Contabilistas)
            {
                _bairroLogradouro.Value = contabilista.Bairro.NoSimbols().NoAccents();
                _numeroLogradouro.Value = contabilista.Numero;
                _nrTelefone.Value = contabilista.Fone;
                _nrCep.Value = contabilista.Cep;
                // The state check is an exact, case-sensitive string comparison. An accountant in
                // "BA" gets a municipality code from DmaHelper.GetMuncipioCode; any other state,
                // including "ba" written in lower case, gets 0.
                _codigoMunicipio.Value = contabilista.Uf == "BA" ? DmaHelper.GetMuncipioCode(contabilista.CodigoMunicipio) : 0;
                // This line is the mirror of the code choice above. A "BA" accountant gets an
                // empty municipality name, and any other state gets its accent-free name, so each
                // line carries exactly one of code or name.
                _descricaoMunicipio.Value = contabilista.Uf != "BA" ? contabilista.NomeMunicipio.NoAccents() : string.Empty;
                
                AppendLine(stringBuilder);
            }
        }
    }
}
