/*
 * Writes record 1110 lines for one parent 1100 entry. The parent hands over that entry's
 * DIMPRegistro1110 list, and each element becomes a line followed by the lines its children write
 * from its DIMPRegistros1115 list. Field objects are shared across iterations and overwritten
 * before each AppendLine.
 */
using System.Collections.Generic;
using System.Linq;
using GaldeZa.DI.DIMP.Dominio;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.DIMP.Arquivo.Bloco1
{
    public class Registro1110 : Registro, IRegistroFilho
    {
        private readonly IDIMPCargaDeDados _dimpCargaDeDados;
        private readonly List<IRegistroFilho> _registrosFilhos;

        private readonly Alpha _codMeioCaptura = new Alpha("COD_MCAPT");
        private readonly NumericoDataComFormatacao _dataOperacao = new NumericoDataComFormatacao("DT_OP", "yyyyMMdd");
        private readonly Numerico _valor = new Numerico("VALOR", 18, true, false, 2);
        private readonly Numerico _quantidade = new Numerico("QTD", 10);
        private readonly Alpha _cnpj = new Alpha("CNPJ", 14);

        public Registro1110(IDIMPCargaDeDados dimpCargaDeDados, List<IRegistroFilho> registrosFilhos) : base("1110")
        {
            _dimpCargaDeDados = dimpCargaDeDados;
            NewLineCharacter = "\r\n";

            _registrosFilhos = registrosFilhos;

            registrosFilhos.ForEach(c => Registros.Add(c));

            AdicionarCampos();
        }

        private void AdicionarCampos()
        {
            AddField(_codMeioCaptura);
            AddField(_dataOperacao);
            AddField(_valor);
            AddField(_quantidade);
            AddField(_cnpj);
        }

        /// <summary>
        /// Left empty: 1110 produces output only when a parent calls the IEnumerable overload
        /// through IRegistroFilho.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {

            //Nada a fazer
        }

        public void Append(IStringBuilder stringBuilder, IEnumerable<object> registros)
        {
            // The argument must be a List<DIMPRegistro1110>; for any other type the as cast yields
            // null and the foreach throws NullReferenceException.
            foreach (var item in registros as List<DIMPRegistro1110>)
            {
                _codMeioCaptura.Value = item.CodigoCaptura;
                _dataOperacao.Value = item.DataOperacao;
                _valor.Value = item.Valor;
                _quantidade.Value = item.Quantidade;
                _cnpj.Value = item.CNPJAdquirente;

                AppendLine(stringBuilder);

                foreach (var registroFilho in _registrosFilhos)
                {
                    // Child output for this element is written before the next 1110 line.
                    registroFilho.Append(stringBuilder, item.DIMPRegistros1115);
                }
            }
        }
    }
}
