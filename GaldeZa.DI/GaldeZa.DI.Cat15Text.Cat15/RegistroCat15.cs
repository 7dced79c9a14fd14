using System.Collections.Generic;
using GaldeZa.DI.Sped;

namespace GaldeZa.DI.Cat15Text.Cat15
{
    /// <summary>
    /// Base dos registros do arquivo da Portaria CAT 15 (RegistroDetalhado, RegistroSumarizado): o leiaute é posicional, os campos
    /// seguem um após o outro, cada um no seu tamanho, sem delimitador; cada AppendLine escreve uma linha e a conta.
    /// </summary>
    public abstract class RegistroCat15 : IRegistroCat15
    {
        protected RegistroCat15()
        {
            Campos = new List<ICampo>();
            Registros = new List<IRegistroCat15>();
        }

        public IList<ICampo> Campos { get; set; }

        public IList<IRegistroCat15> Registros { get; set; }

        /// <summary>Linhas que este registro escreveu.</summary>
        public int Count { get; set; }

        public string NewLineCharacter { get; set; } = "\r\n";

        protected T AddField<T>(T campo) where T : ICampo
        {
            Campos.Add(campo);
            return campo;
        }

        public abstract void Append(IStringBuilder stringBuilder, string hash);

        /// <summary>Escreve a linha do registro com os valores atuais dos campos.</summary>
        public virtual void AppendLine(IStringBuilder stringBuilder)
        {
            foreach (var campo in Campos)
                stringBuilder.Append(campo.ToString());
            stringBuilder.Append(NewLineCharacter);
            Count++;
        }

        /// <summary>Linhas escritas por registro, deste (pelo nome do tipo) e dos filhos.</summary>
        public virtual Dictionary<string, long> GetCountSum()
        {
            var soma = new Dictionary<string, long>();
            if (Count > 0)
                soma[GetType().Name] = Count;
            foreach (var registro in Registros)
                foreach (var item in registro.GetCountSum())
                {
                    soma.TryGetValue(item.Key, out var total);
                    soma[item.Key] = total + item.Value;
                }
            return soma;
        }
    }
}
