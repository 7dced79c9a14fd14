/*
 * Builds the 0000 opening record of a SEF II file from an IStoreSef and its Estabelecimento. The
 * constructor registers nineteen fields in a fixed order. On each call, Append fills those fields
 * from the store, writes the record's own line, then appends each child record in list order. The
 * fields hold no values until Append runs, so they reflect the store as it stands when the record
 * is written.
 */
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;
using GaldeZa.DI.Sped.Extentions;
using GaldeZa.DI.SefII.TabelaExternas;

namespace GaldeZa.DI.SefII.Bloco0 {
    public class Registro0000 : Registro {
        readonly IStoreSef _parameterSef;

        /// <summary>
        /// Each field takes a name and a size. NumericoData and NumericoCodigoIdentificacao take an
        /// extra true argument, whose meaning lies in those types. Two fields have empty names.
        /// </summary>
        readonly Alpha _lfpd = new Alpha("LFPD", 4);
        readonly NumericoData _dataInicio = new NumericoData("DT_INI", true);
        readonly NumericoData _dateEnd = new NumericoData("DT_FIN", true);
        readonly Alpha _nomeEmpContribuinte = new Alpha("NOME_EMPR", 255);
        readonly NumericoCodigoIdentificacao _cnpj = new NumericoCodigoIdentificacao("Cnpj", 14, true);
        readonly Alpha _uf = new Alpha("UF", 2);
        readonly Alpha _ie = new Alpha("IE", 255);
        readonly NumericoCodigoIdentificacao _codigoMunicipio = new NumericoCodigoIdentificacao("COD_MUN", 7, true);
        readonly Alpha _inscMunicipal = new Alpha("IM", 255);
        readonly Alpha _vazio1 = new Alpha("", 255);
        readonly Alpha _suframa = new Alpha("SUFRAMA", 9);
        readonly NumericoCodigoIdentificacao _versaoLeiaute = new NumericoCodigoIdentificacao("COD_VER", 4, true);
        readonly NumericoCodigoIdentificacao _codigoFinalidadeArquivo = new NumericoCodigoIdentificacao("COD_FIN", 1, true);
        readonly NumericoCodigoIdentificacao _codigoContArquivo = new NumericoCodigoIdentificacao("COD_CTD", 2, true);
        readonly Alpha _pais = new Alpha("PAIS", 6);
        readonly Alpha _fantasia = new Alpha("FANTASIA", 255);
        readonly NumericoCodigoIdentificacao _nire = new NumericoCodigoIdentificacao("NIRE", 11, true);
        readonly Alpha _cpf = new Alpha("CPF", 11);
        readonly Alpha _vazio2 = new Alpha("", 0);

        /// <summary>
        /// The store is kept without a null check, so a null store fails only when Append reaches
        /// SetCampos.
        /// </summary>
        public Registro0000(IStoreSef parameterSef) : base("0000") {
            _parameterSef = parameterSef;
            AddFields();
        }

        /// <summary>
        /// The order of these AddField calls is the order in which the fields are registered on the
        /// record.
        /// </summary>
        void AddFields() {
            AddField(_lfpd);
            AddField(_dataInicio);
            AddField(_dateEnd);
            AddField(_nomeEmpContribuinte);
            AddField(_cnpj);
            AddField(_uf);
            AddField(_ie);
            AddField(_codigoMunicipio);
            AddField(_inscMunicipal);
            AddField(_vazio1);
            AddField(_suframa);
            AddField(_versaoLeiaute);
            AddField(_codigoFinalidadeArquivo);
            AddField(_codigoContArquivo);
            AddField(_pais);
            AddField(_fantasia);
            AddField(_nire);
            AddField(_cpf);
            AddField(_vazio2);

        }


        /// <summary>
        /// SetCampos must run before AppendLine so the line carries current values. Children such
        /// as 0001 and 0990 are written after the 0000 line.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior) {
            SetCampos();
            AppendLine(stringBuilder);

            foreach (var registro in Registros)
                registro.Append(stringBuilder);

        }

        /// <summary>
        /// Estabelecimento must be non-null, because its members are read without a check.
        /// </summary>
        void SetCampos() {
            _lfpd.Value = "LFPD";
            _dataInicio.Value = _parameterSef.DataInicio;
            _dateEnd.Value = _parameterSef.DataFinal;
            var e = _parameterSef.Estabelecimento;
            _nomeEmpContribuinte.Value = e.Nome;
            _cnpj.Value = e.Cnpj;
            _uf.Value = e.UF;
            _ie.Value = e.IE;
            _codigoMunicipio.Value = e.CodigoMunicipio;
            _inscMunicipal.Value = e.IM;
            _suframa.Value = e.Suframa;
            _versaoLeiaute.Value = _parameterSef.VersaoLayout;
            _codigoFinalidadeArquivo.Value = _parameterSef.Finalidade;

            // Maps the file content to COD_CTD. For example, LancamentosOperacoesResultadosFiscais
            // gives 20 and ResumosInformacoesConsolidadas gives 30. ControlesFiscais and
            // LivroDeRegistroDoInventario both give 21. A value outside these cases leaves the
            // field as it was.
            switch (_parameterSef.ConteudoArquivo) {
                case ConteudoArquivoSefEnum.ControlesFiscais:
                    _codigoContArquivo.Value= 21;
                    break;
                case ConteudoArquivoSefEnum.ExtratoDocumentosFiscais:
                    _codigoContArquivo.Value = 91;
                    break;
                case ConteudoArquivoSefEnum.LancamentosOperacoesResultadosFiscais:
                    _codigoContArquivo.Value = 20;
                    break;
                case ConteudoArquivoSefEnum.LivroDeRegistroDoInventario:
                    _codigoContArquivo.Value = 21;
                    break;
                case ConteudoArquivoSefEnum.ResumosInformacoesConsolidadas:
                    _codigoContArquivo.Value = 30;
                    break;
                
            }
            // "Brasil" is six characters, exactly the size given to PAIS.
            _pais.Value = "Brasil";
            _fantasia.Value = e.Fantasia;
            // NIRE is left null for ExtratoDocumentosFiscais files and is taken from the
            // establishment for every other content.
            _nire.Value = _parameterSef.ConteudoArquivo == ConteudoArquivoSefEnum.ExtratoDocumentosFiscais ? null : e.Nire;
            _cpf.Value = e.Cpf;
            _vazio2.Value = "";
        }


    }
}
