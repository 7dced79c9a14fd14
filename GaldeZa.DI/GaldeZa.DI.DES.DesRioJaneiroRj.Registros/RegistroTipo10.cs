/*
 * Builds the type "10" header line of the Rio de Janeiro DES file from the establishment and
 * period held in the repository, then has each movement record write its own lines below it. The
 * constructor registers the header fields in output order, fixes the file version and adds the
 * movement records as children. Append fills the field values, writes the header and then passes
 * the running Contador through every movement record in list order.
 */
using System.Collections.Generic;
using System.Linq;
using TaxOne.Tipos;
using GaldeZa.DI.DES.Campos;
using GaldeZa.DI.DES.DesRioJaneiroRj.Settings;
using GaldeZa.DI.GIA.GiaSP;
using GaldeZa.DI.Sped;
using GaldeZa.DI.Sped.Models;

namespace GaldeZa.DI.DES.DesRioJaneiroRj.Registros
{
    public class RegistroTipo10 : RegistroDesRioJaneiroRj
    {
        private readonly IDesRioJaneiroRjRepository _desRjRepository;
        private readonly List<IRegistroMovimentoDesRioJaneiroRj> _registroMovimentos;
        private readonly NumericoDes _versaoDoArquivo = new NumericoDes(mame: "VersaoDoArquivo", lentgh: 3, isMandatory: true, isFixed: true, 0);
        private readonly AlphaDes _tipoCpfOuCnpj = new AlphaDes("TipoCpfOuCnpj", 1);
        private readonly AlphaDes _cpfOuCnpj = new AlphaDes("CpfOuCnpj", 14);
        private readonly NumericoDes _inscricaoMunicipal = new NumericoDes("InscricaoMunicipal", 15, true, true,0);
        private readonly NumericoDataAnoMesDia _dataIniciodoPeriodo = new NumericoDataAnoMesDia("DataIniciodoPeriodo", true, 8);
        private readonly NumericoDataAnoMesDia _dataFimdoPeriodo = new NumericoDataAnoMesDia("DataFimdoPeriodo", true, 8);
        private readonly AlphaDes _caracterFixo = new AlphaDes("CaracterFixo ", 2);
        public RegistroTipo10(IDesRioJaneiroRjRepository desRioJaneiroRjRepository, List<IRegistroMovimentoDesRioJaneiroRj> registroMovimentos) : base(registro: "10")
        {
            this._desRjRepository = desRioJaneiroRjRepository;
            this._registroMovimentos = registroMovimentos;
            AddFields();
            SetCamposFixos();
            // The movement records become children, so the base GetSum includes their line counts.
            AddRecords(registroMovimentos.ToList<IRegistroGia>());
        }
        private void SetCamposFixos()
        {
            _versaoDoArquivo.Value = 3;
        }
        private void AddFields()
        {
            AddField(_versaoDoArquivo);
            AddField(_tipoCpfOuCnpj);
            AddField(_cpfOuCnpj);
            AddField(_inscricaoMunicipal);
            AddField(_dataIniciodoPeriodo);
            AddField(_dataFimdoPeriodo);
        }

        /// <summary>
        /// Values are read from the repository at write time, so LoadMovimento must have filled
        /// Estabelecimentos, Movimentos and the dates before this runs.
        /// </summary>
        public override void Append(IStringBuilder stringBuilder)
        {
            List<Movimento> movimentos = this._desRjRepository.Movimentos;
            Estabelecimento estabelecimento = this._desRjRepository.Estabelecimentos;

            // A CNPJ with 14 digits, such as "12.345.678/0001-90", gives type 2 and its digits as
            // the document; any other length gives type 1 and the CPF digits.
            this._tipoCpfOuCnpj.Value = estabelecimento.Cnpj.SomenteNumeros().Length == 14 ? 2 : 1;
            this._cpfOuCnpj.Value = estabelecimento.Cnpj.SomenteNumeros().Length == 14 ? estabelecimento.Cnpj.SomenteNumeros() : estabelecimento.Cpf.SomenteNumeros();
            this._inscricaoMunicipal.Value = estabelecimento.IM.NoSimbols();
            this._dataIniciodoPeriodo.Value = this._desRjRepository.DataInicio;
            this._dataFimdoPeriodo.Value = this._desRjRepository.DataFinal;

            // The header line is written before any movement line, so it always comes first in
            // this block.
            AppendLine(stringBuilder);

            foreach (var registroMovimento in _registroMovimentos)
            {
                // Each record starts from the current Contador and hands back the advanced value,
                // so numbering carries on across records.
                registroMovimento.Contador = Contador;
                registroMovimento.Append(stringBuilder, movimentos);

                Contador = registroMovimento.Contador;
            }
        }
    }
}
