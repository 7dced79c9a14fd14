using System;
using System.Collections.Generic;
using GaldeZa.DI.Sped.Campos;

namespace GaldeZa.DI.Sped
{
    /// <summary>
    /// Base dos registros dos arquivos: escreve uma linha com os campos no leiaute da declaração
    /// (|REG|campo|...| nos arquivos SPED; os campos em seguida, sem delimitador, nos posicionais),
    /// conta as linhas que escreveu e repassa aos registros filhos.
    /// </summary>
    public abstract class Registro : IRegistro
    {
        /// <summary>O campo REG, primeiro da linha.</summary>
        protected readonly Alpha _registro = new Alpha("REG", 0, false, true);

        protected Registro(string numeroRegistro)
        {
            _registro.Value = numeroRegistro;
            Campos = new List<ICampo>();
            Registros = new List<IRegistro>();
        }

        public string NumeroRegistro => _registro.Value?.ToString();

        public IList<ICampo> Campos { get; set; }

        public IList<IRegistro> Registros { get; set; }

        /// <summary>Sem o delimitador '|' no começo e no fim da linha.</summary>
        public bool NotIncludeLineDelimiter { get; set; }

        /// <summary>Sem o delimitador '|' só no começo da linha (DES de Blumenau).</summary>
        public bool NotIncludeLineDelimiterOnStart { get; set; }

        /// <summary>Linhas que este registro escreveu.</summary>
        public long Count { get; set; }

        public char Delimiter { get; set; } = '|';

        public string NewLineCharacter { get; set; } = "\n";

        public T AddField<T>(T campo) where T : ICampo
        {
            Campos.Add(campo);
            return campo;
        }

        public T AddRecord<T>(T registro) where T : IRegistro
        {
            AddRecord((IRegistro)registro);
            return registro;
        }

        /// <summary>A mesma inclusão, na forma que serve de Action (registros.ForEach(AddRecord)).</summary>
        public void AddRecord(IRegistro registro)
        {
            Registros.Add(registro);
        }

        protected void AddRecords(IList<IRegistro> registros)
        {
            foreach (var registro in registros)
                AddRecord(registro);
        }

        /// <summary>Escreve os registros filhos com a chave do registro atual.</summary>
        protected void AppendFilhos(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            foreach (var registro in Registros)
                registro.Append(stringBuilder, chaveRegistroSuperior);
        }

        public virtual void Append(IStringBuilder stringBuilder, params object[] chaveRegistroSuperior)
        {
            AppendLine(stringBuilder);

            foreach (var registro in Registros)
                registro.Append(stringBuilder, chaveRegistroSuperior);
        }

        /// <summary>Escreve a linha do registro com os valores atuais dos campos.</summary>
        public virtual void AppendLine(IStringBuilder stringBuilder)
        {
            try
            {
                if (!NotIncludeLineDelimiter && !NotIncludeLineDelimiterOnStart)
                    stringBuilder.Append(Delimiter);

                stringBuilder.Append(_registro.ToString());

                for (var i = 0; i < Campos.Count; i++)
                {
                    var campo = Campos[i];
                    try
                    {
                        // Sem o '|' do começo e do fim da linha (NotIncludeLineDelimiter), os campos seguem separados por ele (LCDPR);
                        // os leiautes posicionais sobrescrevem ApendField (RegistroDmaBa, RegistroDds).
                        ApendField(ref stringBuilder, ref campo, false);
                    }
                    catch (Exception ex)
                    {
                        throw new Exception(string.Format("Erro ao processar campo [{0}]", campo.Name), ex);
                    }
                }

                if (!NotIncludeLineDelimiter)
                    stringBuilder.Append(Delimiter);

                stringBuilder.Append(NewLineCharacter);
                Count++;
            }
            catch (Exception ex)
            {
                throw new Exception(string.Format("Erro ao processar registro [{0}]", NumeroRegistro), ex);
            }
        }

        protected virtual void ApendField(ref IStringBuilder stringBuilder, ref ICampo campo, bool noIncludeDelimiter)
        {
            if (!noIncludeDelimiter)
                stringBuilder.Append(Delimiter);

            stringBuilder.Append(campo.ToString());
        }

        /// <summary>Linhas escritas por registro, deste e dos filhos, para os registros de encerramento e o 9900.</summary>
        public virtual Dictionary<string, long> GetCountSum()
        {
            var soma = new Dictionary<string, long>();

            if (Count > 0)
                soma[NumeroRegistro] = Count;

            foreach (var registro in Registros)
            {
                foreach (var item in registro.GetCountSum())
                {
                    soma.TryGetValue(item.Key, out var total);
                    soma[item.Key] = total + item.Value;
                }
            }

            return soma;
        }
    }
}
