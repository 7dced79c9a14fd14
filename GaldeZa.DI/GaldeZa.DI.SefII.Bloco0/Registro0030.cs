/*
 * Writes the "0030" contributor-profile record, then its child records. SetCampos fills seventeen
 * one-digit fields from the store's PerfilContribuinte and chooses which ones to fill by
 * ConteudoArquivo. AppendLine then writes them in AddFields order, and each entry of Registros
 * appends itself after that. GetIndicadorArquivo turns ConteudoArquivo into the IND_ARQ value and
 * throws on any value it does not list, which stops the record before any line is written.
 */
using System;
using GaldeZa.DI.Sef.Campos;
using GaldeZa.DI.SefII.TabelaExternas;
using GaldeZa.DI.SEFII.TabelaExternas;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.SefII.Bloco0
{
    public class Registro0030 : Registro
    {
        /// <summary>
        /// This shared store is read on every Append, and its PerfilContribuinte and
        /// ConteudoArquivo decide every field value.
        /// </summary>
        private readonly IStoreSef _parameterSef;
        private readonly Numerico _indEd = new Numerico("IND_ED", 1, true);
        private readonly Numerico _indArq = new Numerico("IND_ARQ", 1, true);
        private readonly Numerico _prfIss = new Numerico("PRF_ISS", 1, true);
        private readonly Numerico _prfIcms = new Numerico("PRF_ICMS", 1, true);
        private readonly Numerico _prfRidf = new Numerico("PRF_RIDF", 1);
        private readonly Numerico _prfRudf = new Numerico("PRF_RUDF", 1);
        private readonly Numerico _prfLmc = new Numerico("PRF_LMC", 1);
        private readonly Numerico _prfRv = new Numerico("PRF_RV", 1);
        private readonly Numerico _prfRi = new Numerico("PRF_RI", 1);
        private readonly Numerico _indEc = new Numerico("IND_EC", 1, true);
        private readonly Numerico _indIss = new Numerico("IND_ISS", 1);
        private readonly Numerico _indRt = new Numerico("IND_RT", 1);
        private readonly Numerico _indIcms = new Numerico("IND_ICMS", 1);
        private readonly Numerico _indSt = new Numerico("IND_ST", 1);
        private readonly Numerico _indAt = new Numerico("IND_AT", 1);
        private readonly Numerico _indIpi = new Numerico("IND_IPI", 1);
        private readonly Numerico _indRi = new Numerico("IND_Ri", 1);
        
        public Registro0030(IStoreSef storeSef)
            : base("0030")
        {
            _parameterSef = storeSef;
            AddFields();
        }

        /// <summary>
        /// The call order here is the column order of the written line, with IND_ED first and
        /// IND_Ri last.
        /// </summary>
        private void AddFields()
        {
            AddField<Numerico>(_indEd);
            AddField<Numerico>(_indArq);
            AddField<Numerico>(_prfIss);
            AddField<Numerico>(_prfIcms);
            AddField<Numerico>(_prfRidf);
            AddField<Numerico>(_prfRudf);
            AddField<Numerico>(_prfLmc);
            AddField<Numerico>(_prfRv);
            AddField<Numerico>(_prfRi);
            AddField<Numerico>(_indEc);
            AddField<Numerico>(_indIss);
            AddField<Numerico>(_indRt);
            AddField<Numerico>(_indIcms);
            AddField<Numerico>(_indSt);
            AddField<Numerico>(_indAt);
            AddField<Numerico>(_indIpi);
            AddField<Numerico>(_indRi);
        }

        /// <summary>
        /// The parent line is written before the loop so that child records follow it. The extra
        /// arguments are not used.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            SetCampos();
            AppendLine(stringBuilder);

            foreach (var registro in Registros)
                registro.Append(stringBuilder);
        }

        private void SetCampos()
        {
            // Translates the profile's codes into the digits written: 1 becomes 0, 2 becomes null,
            // and any other value becomes 1, so both 0 and 3 give 1.
            Func<Int32, Int32?> dicionarioBool = (boolValue) =>
            {    
                switch (boolValue) 
                {
                    case 1: return 0;
                    case 2: return null; 
                    default: 
                        return 1;
                } 
            };

            // These five fields are set for every ConteudoArquivo. The rest depend on the branches
            // below.
            _indEd.Value = _parameterSef.PerfilContribuinte.IndicadorEntradaDados;
            // Because this call comes here, an unlisted ConteudoArquivo throws after IND_ED is set
            // and before any other field changes.
            _indArq.Value = GetIndicadorArquivo();
            _prfIss.Value = _parameterSef.PerfilContribuinte.PrfIssId;
            _prfIcms.Value = _parameterSef.PerfilContribuinte.PrfIcmsId;
            // PRF_RI uses its own rule instead of dicionarioBool: 1 gives 0, and every other
            // value, 2 included, gives 1, so this field is never null.
            _prfRi.Value = _parameterSef.PerfilContribuinte.PrfRi == 1 ? 0 : 1;

            // This compares the enum with the literal 0. The blocks are separate ifs, and a field
            // not assigned by the matching block keeps whatever Value it held from an earlier
            // Append on this instance.
            if (_parameterSef.ConteudoArquivo == 0)
            {
                _prfRidf.Value = dicionarioBool(_parameterSef.PerfilContribuinte.PrfRidf);
                _prfRudf.Value = dicionarioBool(_parameterSef.PerfilContribuinte.PrfRudf);
                _prfLmc.Value = dicionarioBool(_parameterSef.PerfilContribuinte.PrfLmc);
                _prfRv.Value = dicionarioBool(_parameterSef.PerfilContribuinte.PrfRv);
                _indIss.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIss);
                _indRt.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndRt);
                _indIcms.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIcms);
                _indSt.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndSt);
                _indAt.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndAt);
                _indIpi.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIpi);
                _indRi.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndRi);
            }

            // For this content type only IND_ISS, IND_IPI and IND_EC change. IND_EC is set nowhere
            // else and takes PerfilContribuinte.IndEcId without the 1/2 translation.
            if (_parameterSef.ConteudoArquivo == ConteudoArquivoSefEnum.ExtratoDocumentosFiscais)
            {
                _indIss.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIss);
                _indIpi.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIpi);
                _indEc.Value = _parameterSef.PerfilContribuinte.IndEcId;
            }

            // LivroDeRegistroDoInventario and ControlesFiscais fill the same three fields in the
            // same way.
            if (_parameterSef.ConteudoArquivo == ConteudoArquivoSefEnum.LivroDeRegistroDoInventario)
            {
                _indIss.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIss);
                _indIpi.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIpi);
                _indRi.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndRi);
            }
            
            if (_parameterSef.ConteudoArquivo == ConteudoArquivoSefEnum.ControlesFiscais)
            {
                _indIss.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIss);
                _indIpi.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIpi);
                _indRi.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndRi);
            }

            // This block assigns the same eleven fields, from the same sources, as the
            // ConteudoArquivo == 0 block.
            if (_parameterSef.ConteudoArquivo == ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas)
            {
                _prfRidf.Value = dicionarioBool(_parameterSef.PerfilContribuinte.PrfRidf);
                _prfRudf.Value = dicionarioBool(_parameterSef.PerfilContribuinte.PrfRudf);
                _prfLmc.Value = dicionarioBool(_parameterSef.PerfilContribuinte.PrfLmc);
                _prfRv.Value = dicionarioBool(_parameterSef.PerfilContribuinte.PrfRv);
                _indIss.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIss);
                _indRt.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndRt);
                _indIcms.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIcms);
                _indSt.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndSt);
                _indAt.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndAt);
                _indIpi.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndIpi);
                _indRi.Value = dicionarioBool(_parameterSef.PerfilContribuinte.IndRi);
            }
        }

        /// <summary>
        /// Maps each content type to IND_ARQ, and both LivroDeRegistroDoInventario and
        /// ControlesFiscais give LivrosMapasControles. LancamentosOperacoesResultadosFiscais has a
        /// value here but no branch in SetCampos, so for it only the five always-set fields change.
        /// </summary>
        private IndicadorDocContidoNoArquivoEnum GetIndicadorArquivo()
        {
            switch (_parameterSef.ConteudoArquivo)
            {
                case ConteudoArquivoSefEnum.ExtratoDocumentosFiscais: return IndicadorDocContidoNoArquivoEnum.ExtratoDocumento;
                case ConteudoArquivoSefEnum.LancamentosOperacoesResultadosFiscais: return IndicadorDocContidoNoArquivoEnum.LivroResultadoObrigacoes;
                case ConteudoArquivoSefEnum.LivroDeRegistroDoInventario: return IndicadorDocContidoNoArquivoEnum.LivrosMapasControles;
                case ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas: return IndicadorDocContidoNoArquivoEnum.GuiasInformEconomicasFiscais;
                case ConteudoArquivoSefEnum.ControlesFiscais: return IndicadorDocContidoNoArquivoEnum.LivrosMapasControles;
                default: throw new Exception("Não foi encontrado um Conteúdo de Arquivo Válido");
            }
        }
    }
}
