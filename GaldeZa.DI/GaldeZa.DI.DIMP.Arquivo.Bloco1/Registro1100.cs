/*
 * Writes record 1100 lines of the DIMP file, one for each entry of
 * DIMPEscrituracao.DIMPRegistros1100, and follows each line at once with the lines its injected
 * child records write from that entry's DIMPRegistros1110 list. The eight field objects are
 * created once and reused: every iteration overwrites their values and then calls AppendLine, so
 * each line reflects the entry currently loaded. Output order is therefore parent line, its
 * children, then the next parent.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco1
{
    public class Registro1100 : Registro
    {
        private readonly IDIMPCargaDeDados _dimpCargaDeDados;
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly Alpha _codInstituicaoParceira = new Alpha("COD_IP_PAR");
        private readonly Alpha _codCliente = new Alpha("COD_CLIENTE");
        private readonly Numerico _indicadorTransacaoExterior = new Numerico("IND_COMEX", 1);
        private readonly Numerico _indicadorInformacaoExtemporanea = new Numerico("IND_EXTEMP", 1);
        private readonly NumericoDataComFormatacao _dataInicio = new NumericoDataComFormatacao("DT_INI", "yyyyMMdd");
        private readonly NumericoDataComFormatacao _dataFinal = new NumericoDataComFormatacao("DT_FIN", "yyyyMMdd");
        private readonly Numerico _valor = new Numerico("VALOR", 18, true, false, 2);
        private readonly Numerico _quantidade = new Numerico("QTD", 10);

        /// <summary>
        /// The child list is kept for Append and is also added to the base Registros collection;
        /// which child records exist is decided by the caller.
        /// </summary>
        public Registro1100(IDIMPCargaDeDados dimpCargaDeDados, List<IRegistroFilho> registrosFilhos) : base("1100")
        {
            _dimpCargaDeDados = dimpCargaDeDados;
            NewLineCharacter = "\r\n";

            _registrosFilhos = registrosFilhos;

            registrosFilhos.ForEach(c => Registros.Add(c));

            AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            AddField(_codInstituicaoParceira);
            AddField(_codCliente);
            AddField(_indicadorTransacaoExterior);
            AddField(_indicadorInformacaoExtemporanea);
            AddField(_dataInicio);
            AddField(_dataFinal);
            AddField(_valor);
            AddField(_quantidade);
        }

        /// <summary>
        /// chaveRegistroSuperior is not read, because rows come straight from the loaded data; an
        /// empty DIMPRegistros1100 writes nothing, children included.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            foreach (var item in _dimpCargaDeDados.DIMPEscrituracao.DIMPRegistros1100)
            {
                _codInstituicaoParceira.Value = item.CodigoInstituicaoParceira;
                _codCliente.Value = item.CodigoCliente;
                _indicadorTransacaoExterior.Value = item.IndicadorTrasacaoExterior;
                _indicadorInformacaoExtemporanea.Value = item.IndicadorInformacaoExtemporanea;
                _dataInicio.Value = item.DataInicial;
                _dataFinal.Value = item.DataFinal;
                _valor.Value = item.Valor;
                _quantidade.Value = item.Quantidade;

                // Runs after every field is assigned so the line holds only this entry; moving it
                // above the assignments would write the previous entry's values.
                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosFilhos)
                {
                    // Each child gets only this entry's 1110 list, which keeps child lines grouped
                    // under their own parent line.
                    registroFilho.Append(stringBuilder, item.DIMPRegistros1110);
                }
            }
        }
    }
}
