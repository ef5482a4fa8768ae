// Stand-in for the SEFAZ NFC-e web services (layout 4.00), for runs and tests on 127.0.0.1 only.
// It serves SOAP 1.2 (and 1.1) on http://127.0.0.1:<port>/ws/<service>, one path per service:
//   NFeAutorizacao4 (enviNFe), NFeRetAutorizacao4 (consReciNFe), NFeConsultaProtocolo4 (consSitNFe),
//   NFeRecepcaoEvento4 (envEvento, cancellation 110111), NFeInutilizacao4 (inutNFe).
// The message is read from nfeDadosMsg and the answer goes back in nfeResultMsg (same namespace as
// the request's nfeDadosMsg). Every answer is computed from the request and the records kept: authorized
// notes (protNFe, cancellation procEventoNFe), batch receipts, voided ranges and the protocol counter.
// They live in memory and, when a file is given, are loaded from it at start and written back to it
// (XML) after every message that records (not after the queries). Signatures are not checked.
// Usage: mono SefazStub.exe <port> [file]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace SefazStub
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Uso: SefazStub.exe <porta> [arquivo]");
                return 2;
            }

            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("SefazStub ouvindo em http://127.0.0.1:{0}/ws/", args[0]);

            var sefaz = new SefazEmMemoria(args.Length > 1 && args[1] != "" ? args[1] : null);
            while (true)
            {
                var contexto = listener.GetContext();
                ThreadPool.QueueUserWorkItem(_ => Atender(sefaz, contexto));
            }
        }

        private static readonly XNamespace Soap11 = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Soap12 = "http://www.w3.org/2003/05/soap-envelope";

        /// <summary>Path of each service and the message root it takes.</summary>
        private static readonly Dictionary<string, string> Servicos = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "/ws/NFeAutorizacao4", "enviNFe" },
            { "/ws/NFeRetAutorizacao4", "consReciNFe" },
            { "/ws/NFeConsultaProtocolo4", "consSitNFe" },
            { "/ws/NFeRecepcaoEvento4", "envEvento" },
            { "/ws/NFeInutilizacao4", "inutNFe" },
        };

        private static void Atender(SefazEmMemoria sefaz, HttpListenerContext contexto)
        {
            var resposta = contexto.Response;
            XNamespace soap = Soap12;
            try
            {
                string mensagemEsperada;
                if (!Servicos.TryGetValue(contexto.Request.Url.AbsolutePath, out mensagemEsperada))
                {
                    resposta.StatusCode = 404;
                    return;
                }

                // Any request other than a POST gets a plain text line in this stub, whereas the
                // real SEFAZ endpoints answer a GET with ?wsdl with their WSDL.
                if (contexto.Request.HttpMethod != "POST")
                {
                    Escrever(resposta, 200, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("SefazStub: " + mensagemEsperada + " por POST SOAP"));
                    return;
                }

                XDocument envelope;
                using (var leitor = new StreamReader(contexto.Request.InputStream, Encoding.UTF8))
                    envelope = XDocument.Parse(leitor.ReadToEnd());

                soap = envelope.Root.Name.Namespace == Soap11 ? Soap11 : Soap12;
                var dadosMsg = envelope.Descendants().FirstOrDefault(e => e.Name.LocalName == "nfeDadosMsg");
                var mensagem = dadosMsg?.Elements().FirstOrDefault();
                if (mensagem == null || mensagem.Name.LocalName != mensagemEsperada)
                {
                    EscreverFalha(resposta, soap, "nfeDadosMsg deve conter " + mensagemEsperada);
                    return;
                }

                var retorno = sefaz.Processar(mensagem);
                var corpo = new XDocument(new XElement(soap + "Envelope",
                    new XAttribute(XNamespace.Xmlns + "soap", soap),
                    new XElement(soap + "Body",
                        new XElement(dadosMsg.Name.Namespace + "nfeResultMsg", retorno))));
                Escrever(resposta, 200, TipoConteudo(soap), Serializar(corpo));
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
                EscreverFalha(resposta, soap, ex.Message);
            }
            finally
            {
                resposta.Close();
            }
        }

        private static string TipoConteudo(XNamespace soap)
        {
            return soap == Soap11 ? "text/xml; charset=utf-8" : "application/soap+xml; charset=utf-8";
        }

        private static void EscreverFalha(HttpListenerResponse resposta, XNamespace soap, string motivo)
        {
            var falha = soap == Soap11
                ? new XElement(soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", motivo))
                : new XElement(soap + "Fault",
                    new XElement(soap + "Code", new XElement(soap + "Value", "soap:Sender")),
                    new XElement(soap + "Reason", new XElement(soap + "Text", new XAttribute(XNamespace.Xml + "lang", "pt"), motivo)));
            var corpo = new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap),
                new XElement(soap + "Body", falha)));
            Escrever(resposta, 500, TipoConteudo(soap), Serializar(corpo));
        }

        private static byte[] Serializar(XDocument documento)
        {
            using (var saida = new MemoryStream())
            {
                using (var escritor = XmlWriter.Create(saida, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                    documento.Save(escritor);
                return saida.ToArray();
            }
        }

        private static void Escrever(HttpListenerResponse resposta, int status, string tipo, byte[] bytes)
        {
            resposta.StatusCode = status;
            resposta.ContentType = tipo;
            resposta.ContentLength64 = bytes.Length;
            resposta.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }

    /// <summary>
    /// The authority's records: authorized notes by key, receipts of asynchronous batches and voided
    /// number ranges. One lock guards them all.
    /// </summary>
    internal class SefazEmMemoria
    {
        private static readonly XNamespace Nfe = "http://www.portalfiscal.inf.br/nfe";
        private const string VerAplic = "SEFAZSTUB_4.00";
        private static readonly TimeSpan PrazoCancelamento = TimeSpan.FromHours(24);

        private class Nota
        {
            public string Chave, Cnpj, Ano, NProt;
            public int Modelo, Serie, Numero;
            public DateTimeOffset DataAutorizacao;
            public XElement ProtNFe;
            public XElement ProcEventoCancelamento;
        }

        private class FaixaInutilizada
        {
            public string Cnpj, Ano;
            public int Modelo, Serie, Inicio, Fim;
        }

        private readonly object trava = new object();
        private readonly Dictionary<string, Nota> notas = new Dictionary<string, Nota>();
        private readonly Dictionary<string, List<XElement>> recibos = new Dictionary<string, List<XElement>>();
        private readonly List<FaixaInutilizada> inutilizadas = new List<FaixaInutilizada>();
        private long sequencia;
        private readonly string arquivo;

        /// <summary>
        /// With a file, the records are loaded from it (when it exists) and saved after every message that records.
        /// </summary>
        public SefazEmMemoria(string arquivo)
        {
            this.arquivo = arquivo;
            if (arquivo == null || !File.Exists(arquivo))
                return;
            var raiz = XElement.Load(arquivo);
            sequencia = (long)raiz.Attribute("sequencia");
            foreach (var n in raiz.Elements("nota"))
            {
                // The rest follows from the key, which matched the note's fields when it was authorized.
                var infProt = Filho(Filho(n, "protNFe"), "infProt");
                var chave = Valor(infProt, "chNFe");
                notas[chave] = new Nota
                {
                    Chave = chave, Cnpj = chave.Substring(6, 14), Ano = chave.Substring(2, 2), Modelo = Inteiro(chave.Substring(20, 2)),
                    Serie = Inteiro(chave.Substring(22, 3)), Numero = Inteiro(chave.Substring(25, 9)), NProt = Valor(infProt, "nProt"),
                    DataAutorizacao = (DateTimeOffset)n.Attribute("dataAutorizacao"), ProtNFe = Filho(n, "protNFe"), ProcEventoCancelamento = Filho(n, "procEventoNFe")
                };
            }
            foreach (var r in raiz.Elements("recibo"))
                recibos[(string)r.Attribute("nRec")] = r.Elements().ToList();
            foreach (var f in raiz.Elements("faixa"))
                inutilizadas.Add(new FaixaInutilizada { Cnpj = (string)f.Attribute("cnpj"), Ano = (string)f.Attribute("ano"), Modelo = (int)f.Attribute("mod"),
                    Serie = (int)f.Attribute("serie"), Inicio = (int)f.Attribute("inicio"), Fim = (int)f.Attribute("fim") });
        }

        public XElement Processar(XElement mensagem)
        {
            lock (trava)
            {
                try
                {
                    switch (mensagem.Name.LocalName)
                    {
                        case "enviNFe": return Autorizar(mensagem);
                        case "consReciNFe": return ConsultarRecibo(mensagem);
                        case "consSitNFe": return ConsultarSituacao(mensagem);
                        case "envEvento": return RegistrarEventos(mensagem);
                        default: return Inutilizar(mensagem);
                    }
                }
                finally
                {
                    // The two queries record nothing.
                    if (!mensagem.Name.LocalName.StartsWith("cons"))
                        Salvar();
                }
            }
        }

        /// <summary>Writes every record to the file (to a temporary one first, then moved over it).</summary>
        private void Salvar()
        {
            if (arquivo == null)
                return;
            var raiz = new XElement("sefaz", new XAttribute("sequencia", sequencia),
                notas.Values.Select(n => new XElement("nota", new XAttribute("dataAutorizacao", n.DataAutorizacao), n.ProtNFe, n.ProcEventoCancelamento)),
                recibos.Select(r => new XElement("recibo", new XAttribute("nRec", r.Key), r.Value)),
                inutilizadas.Select(f => new XElement("faixa", new XAttribute("cnpj", f.Cnpj), new XAttribute("ano", f.Ano), new XAttribute("mod", f.Modelo),
                    new XAttribute("serie", f.Serie), new XAttribute("inicio", f.Inicio), new XAttribute("fim", f.Fim))));
            var temporario = arquivo + ".tmp";
            raiz.Save(temporario);
            if (File.Exists(arquivo))
                File.Replace(temporario, arquivo, null);
            else
                File.Move(temporario, arquivo);
        }

        private XElement Autorizar(XElement enviNFe)
        {
            var notasDoLote = Filhos(enviNFe, "NFe").ToList();
            var ide = Filho(Filho(notasDoLote.FirstOrDefault(), "infNFe"), "ide");
            var cUF = Valor(ide, "cUF") ?? "00";
            // The tpAmb sent is echoed back whatever its value, and no note is refused for it; the
            // real service rejects a message whose environment differs from that of the endpoint
            // it was sent to.
            var tpAmb = Valor(ide, "tpAmb") ?? "2";
            var sincrono = Valor(enviNFe, "indSinc") == "1";
            var retorno = new XElement(Nfe + "retEnviNFe", new XAttribute("versao", Versao(enviNFe, "4.00")),
                new XElement(Nfe + "tpAmb", tpAmb),
                new XElement(Nfe + "verAplic", VerAplic));

            if (notasDoLote.Count == 0 || (sincrono && notasDoLote.Count > 1))
            {
                var motivo = notasDoLote.Count == 0 ? "Rejeição: Lote sem NF-e" : "Rejeição: Solicitada resposta síncrona para Lote com mais de uma NF-e";
                retorno.Add(new XElement(Nfe + "cStat", notasDoLote.Count == 0 ? "225" : "452"), new XElement(Nfe + "xMotivo", motivo),
                    new XElement(Nfe + "cUF", cUF), new XElement(Nfe + "dhRecbto", Formatar(DateTimeOffset.Now)));
                return retorno;
            }

            var protocolos = notasDoLote.Select(AutorizarNota).ToList();
            if (sincrono)
            {
                retorno.Add(new XElement(Nfe + "cStat", "104"), new XElement(Nfe + "xMotivo", "Lote processado"),
                    new XElement(Nfe + "cUF", cUF), new XElement(Nfe + "dhRecbto", Formatar(DateTimeOffset.Now)),
                    protocolos[0]);
                return retorno;
            }

            var nRec = cUF.PadLeft(2, '0') + (++sequencia).ToString("D13");
            // Every note of the batch is judged when the batch arrives, so a later consReciNFe for
            // this receipt always finds the final protocols; the real service may still answer
            // that the batch is being processed.
            recibos[nRec] = protocolos;
            retorno.Add(new XElement(Nfe + "cStat", "103"), new XElement(Nfe + "xMotivo", "Lote recebido com sucesso"),
                new XElement(Nfe + "cUF", cUF), new XElement(Nfe + "dhRecbto", Formatar(DateTimeOffset.Now)),
                new XElement(Nfe + "infRec", new XElement(Nfe + "nRec", nRec), new XElement(Nfe + "tMed", "1")));
            return retorno;
        }

        private XElement AutorizarNota(XElement nfe)
        {
            var infNFe = Filho(nfe, "infNFe");
            var ide = Filho(infNFe, "ide");
            var id = (string)infNFe?.Attribute("Id") ?? "";
            var chave = id.StartsWith("NFe") ? id.Substring(3) : id;
            var cnpj = Valor(Filho(infNFe, "emit"), "CNPJ") ?? "";
            var modelo = Inteiro(Valor(ide, "mod"));
            var serie = Inteiro(Valor(ide, "serie"));
            var numero = Inteiro(Valor(ide, "nNF"));
            var digVal = nfe.Descendants().FirstOrDefault(e => e.Name.LocalName == "DigestValue")?.Value;
            var agora = DateTimeOffset.Now;

            string cStat, xMotivo;
            Nota existente;
            var mesmoNumero = notas.Values.FirstOrDefault(n => n.Cnpj == cnpj && n.Modelo == modelo && n.Serie == serie && n.Numero == numero);
            // Only the key's shape and its CNPJ, model, series and number fields are compared
            // here; unlike the real service, this stub does not check the key's final modulo-11
            // check digit, nor compare its state code, year and month or emission type with the
            // note.
            if (!Regex.IsMatch(chave, "^[0-9]{44}$") || chave.Substring(6, 14) != cnpj.PadLeft(14, '0') ||
                Inteiro(chave.Substring(20, 2)) != modelo || Inteiro(chave.Substring(22, 3)) != serie || Inteiro(chave.Substring(25, 9)) != numero)
            {
                cStat = "502";
                xMotivo = "Rejeição: Erro na Chave de Acesso - Campo Id não corresponde à concatenação dos campos correspondentes";
            }
            else if (!CnpjValido(cnpj))
            {
                cStat = "207";
                xMotivo = "Rejeição: CNPJ do emitente inválido";
            }
            else if (string.IsNullOrEmpty(digVal))
            {
                // The real service validates the whole note against the XML schema; in this stub,
                // cStat 225 for a note comes only from a note that has no DigestValue.
                cStat = "225";
                xMotivo = "Rejeição: Falha no Schema XML da NFe (sem assinatura)";
            }
            else if (notas.TryGetValue(chave, out existente))
            {
                cStat = "204";
                xMotivo = string.Format("Rejeição: Duplicidade de NF-e [nProt:{0}][dhAut:{1}]", existente.NProt, Formatar(existente.DataAutorizacao));
            }
            else if (mesmoNumero != null)
            {
                cStat = "539";
                xMotivo = string.Format("Rejeição: Duplicidade de NF-e com diferença na Chave de Acesso [chNFe:{0}][nProt:{1}][dhAut:{2}]",
                    mesmoNumero.Chave, mesmoNumero.NProt, Formatar(mesmoNumero.DataAutorizacao));
            }
            else if (EstaInutilizado(cnpj, chave.Substring(2, 2), modelo, serie, numero, numero))
            {
                cStat = "206";
                xMotivo = "Rejeição: NF-e já está inutilizada na Base de dados da SEFAZ";
            }
            else
            {
                cStat = "100";
                xMotivo = "Autorizado o uso da NF-e";
            }

            var nProt = cStat == "100" ? NovoProtocolo(Valor(ide, "cUF")) : null;
            var protNFe = new XElement(Nfe + "protNFe", new XAttribute("versao", "4.00"),
                new XElement(Nfe + "infProt", nProt == null ? null : new XAttribute("Id", "ID" + nProt),
                    new XElement(Nfe + "tpAmb", Valor(ide, "tpAmb")),
                    new XElement(Nfe + "verAplic", VerAplic),
                    new XElement(Nfe + "chNFe", chave),
                    new XElement(Nfe + "dhRecbto", Formatar(agora)),
                    nProt == null ? null : new XElement(Nfe + "nProt", nProt),
                    string.IsNullOrEmpty(digVal) ? null : new XElement(Nfe + "digVal", digVal),
                    new XElement(Nfe + "cStat", cStat),
                    new XElement(Nfe + "xMotivo", xMotivo)));

            if (nProt != null)
            {
                notas[chave] = new Nota
                {
                    Chave = chave, Cnpj = cnpj, Ano = chave.Substring(2, 2), Modelo = modelo, Serie = serie, Numero = numero,
                    NProt = nProt, DataAutorizacao = agora, ProtNFe = protNFe
                };
            }

            return protNFe;
        }

        private XElement ConsultarRecibo(XElement consReciNFe)
        {
            var nRec = Valor(consReciNFe, "nRec") ?? "";
            List<XElement> protocolos;
            var encontrado = recibos.TryGetValue(nRec, out protocolos);
            return new XElement(Nfe + "retConsReciNFe", new XAttribute("versao", Versao(consReciNFe, "4.00")),
                new XElement(Nfe + "tpAmb", Valor(consReciNFe, "tpAmb")),
                new XElement(Nfe + "verAplic", VerAplic),
                new XElement(Nfe + "nRec", nRec),
                new XElement(Nfe + "cStat", encontrado ? "104" : "106"),
                new XElement(Nfe + "xMotivo", encontrado ? "Lote processado" : "Rejeição: Lote não localizado"),
                new XElement(Nfe + "cUF", nRec.Length >= 2 ? nRec.Substring(0, 2) : "00"),
                new XElement(Nfe + "dhRecbto", Formatar(DateTimeOffset.Now)),
                encontrado ? protocolos.Select(p => new XElement(p)) : null);
        }

        private XElement ConsultarSituacao(XElement consSitNFe)
        {
            var chave = Valor(consSitNFe, "chNFe") ?? "";
            Nota nota;
            notas.TryGetValue(chave, out nota);

            string cStat, xMotivo;
            if (nota == null)
            {
                cStat = "217";
                xMotivo = "Rejeição: NF-e não consta na base de dados da SEFAZ";
            }
            else if (nota.ProcEventoCancelamento != null)
            {
                cStat = "101";
                xMotivo = "Cancelamento de NF-e homologado";
            }
            else
            {
                cStat = "100";
                xMotivo = "Autorizado o uso da NF-e";
            }

            return new XElement(Nfe + "retConsSitNFe", new XAttribute("versao", Versao(consSitNFe, "4.00")),
                new XElement(Nfe + "tpAmb", Valor(consSitNFe, "tpAmb")),
                new XElement(Nfe + "verAplic", VerAplic),
                new XElement(Nfe + "cStat", cStat),
                new XElement(Nfe + "xMotivo", xMotivo),
                new XElement(Nfe + "cUF", chave.Length >= 2 ? chave.Substring(0, 2) : "00"),
                new XElement(Nfe + "dhRecbto", Formatar(DateTimeOffset.Now)),
                new XElement(Nfe + "chNFe", chave),
                nota == null ? null : new XElement(nota.ProtNFe),
                nota?.ProcEventoCancelamento == null ? null : new XElement(nota.ProcEventoCancelamento));
        }

        private XElement RegistrarEventos(XElement envEvento)
        {
            var eventos = Filhos(envEvento, "evento").ToList();
            var primeiro = Filho(eventos.FirstOrDefault(), "infEvento");
            return new XElement(Nfe + "retEnvEvento", new XAttribute("versao", Versao(envEvento, "1.00")),
                new XElement(Nfe + "idLote", Valor(envEvento, "idLote")),
                new XElement(Nfe + "tpAmb", Valor(primeiro, "tpAmb")),
                new XElement(Nfe + "verAplic", VerAplic),
                new XElement(Nfe + "cOrgao", Valor(primeiro, "cOrgao")),
                new XElement(Nfe + "cStat", eventos.Count == 0 ? "225" : "128"),
                new XElement(Nfe + "xMotivo", eventos.Count == 0 ? "Rejeição: Lote de evento sem evento" : "Lote de Evento Processado"),
                eventos.Select(RegistrarEvento).ToList());
        }

        private XElement RegistrarEvento(XElement evento)
        {
            var infEvento = Filho(evento, "infEvento");
            var chave = Valor(infEvento, "chNFe") ?? "";
            var tpEvento = Valor(infEvento, "tpEvento");
            DateTimeOffset dhEvento;
            if (!DateTimeOffset.TryParse(Valor(infEvento, "dhEvento"), CultureInfo.InvariantCulture, DateTimeStyles.None, out dhEvento))
                dhEvento = DateTimeOffset.Now;
            Nota nota;
            notas.TryGetValue(chave, out nota);

            string cStat, xMotivo;
            // Only cancellation (110111) is registered in this stub, and every other tpEvento gets
            // cStat 491, whereas the real NFeRecepcaoEvento4 service also registers other event
            // types.
            if (tpEvento != "110111")
            {
                cStat = "491";
                xMotivo = "Rejeição: O tpEvento informado inválido";
            }
            else if (nota == null)
            {
                cStat = "494";
                xMotivo = "Rejeição: Chave de Acesso inexistente";
            }
            else if (nota.ProcEventoCancelamento != null)
            {
                cStat = "573";
                xMotivo = "Rejeição: Duplicidade de Evento";
            }
            else if (Valor(Filho(infEvento, "detEvento"), "nProt") != nota.NProt)
            {
                cStat = "222";
                xMotivo = "Rejeição: Protocolo de Autorização de Uso difere do cadastrado";
            }
            else if (dhEvento - nota.DataAutorizacao > PrazoCancelamento)
            {
                cStat = "501";
                xMotivo = "Rejeição: Prazo de Cancelamento superior ao previsto na Legislação";
            }
            else
            {
                cStat = "135";
                xMotivo = "Evento registrado e vinculado a NF-e";
            }

            var nProt = cStat == "135" ? NovoProtocolo(Valor(infEvento, "cOrgao")) : null;
            var retEvento = new XElement(Nfe + "retEvento", new XAttribute("versao", Versao(evento, "1.00")),
                new XElement(Nfe + "infEvento", nProt == null ? null : new XAttribute("Id", "ID" + nProt),
                    new XElement(Nfe + "tpAmb", Valor(infEvento, "tpAmb")),
                    new XElement(Nfe + "verAplic", VerAplic),
                    new XElement(Nfe + "cOrgao", Valor(infEvento, "cOrgao")),
                    new XElement(Nfe + "cStat", cStat),
                    new XElement(Nfe + "xMotivo", xMotivo),
                    new XElement(Nfe + "chNFe", chave),
                    new XElement(Nfe + "tpEvento", tpEvento),
                    new XElement(Nfe + "xEvento", cStat == "135" ? "Cancelamento registrado" : "Evento não registrado"),
                    new XElement(Nfe + "nSeqEvento", Valor(infEvento, "nSeqEvento")),
                    new XElement(Nfe + "dhRegEvento", Formatar(DateTimeOffset.Now)),
                    nProt == null ? null : new XElement(Nfe + "nProt", nProt)));

            if (nProt != null)
            {
                nota.ProcEventoCancelamento = new XElement(Nfe + "procEventoNFe", new XAttribute("versao", Versao(evento, "1.00")),
                    new XElement(evento), new XElement(retEvento));
            }

            return retEvento;
        }

        private XElement Inutilizar(XElement inutNFe)
        {
            var infInut = Filho(inutNFe, "infInut");
            var cnpj = Valor(infInut, "CNPJ") ?? "";
            var ano = Valor(infInut, "ano") ?? "";
            var modelo = Inteiro(Valor(infInut, "mod"));
            var serie = Inteiro(Valor(infInut, "serie"));
            var inicio = Inteiro(Valor(infInut, "nNFIni"));
            var fim = Inteiro(Valor(infInut, "nNFFin"));

            string cStat, xMotivo;
            // The real service also checks that the CNPJ belongs to an emitter registered and
            // enabled with the state; this stub accepts any CNPJ whose two check digits hold.
            if (!CnpjValido(cnpj))
            {
                cStat = "207";
                xMotivo = "Rejeição: CNPJ do emitente inválido";
            }
            else if (inicio > fim)
            {
                cStat = "225";
                xMotivo = "Rejeição: Falha no Schema XML (número inicial maior que o final)";
            }
            else if (EstaInutilizado(cnpj, ano, modelo, serie, inicio, fim))
            {
                cStat = "563";
                xMotivo = "Rejeição: Já existe pedido de Inutilização com a mesma faixa de inutilização";
            }
            else if (notas.Values.Any(n => n.Cnpj == cnpj && n.Ano == ano && n.Modelo == modelo && n.Serie == serie && n.Numero >= inicio && n.Numero <= fim))
            {
                cStat = "241";
                xMotivo = "Rejeição: Um número da faixa já foi utilizado";
            }
            else
            {
                cStat = "102";
                xMotivo = "Inutilização de número homologado";
                inutilizadas.Add(new FaixaInutilizada { Cnpj = cnpj, Ano = ano, Modelo = modelo, Serie = serie, Inicio = inicio, Fim = fim });
            }

            var nProt = cStat == "102" ? NovoProtocolo(Valor(infInut, "cUF")) : null;
            return new XElement(Nfe + "retInutNFe", new XAttribute("versao", Versao(inutNFe, "4.00")),
                new XElement(Nfe + "infInut", nProt == null ? null : new XAttribute("Id", "ID" + nProt),
                    new XElement(Nfe + "tpAmb", Valor(infInut, "tpAmb")),
                    new XElement(Nfe + "verAplic", VerAplic),
                    new XElement(Nfe + "cStat", cStat),
                    new XElement(Nfe + "xMotivo", xMotivo),
                    new XElement(Nfe + "cUF", Valor(infInut, "cUF")),
                    new XElement(Nfe + "ano", ano),
                    new XElement(Nfe + "CNPJ", cnpj),
                    new XElement(Nfe + "mod", Valor(infInut, "mod")),
                    new XElement(Nfe + "serie", Valor(infInut, "serie")),
                    new XElement(Nfe + "nNFIni", Valor(infInut, "nNFIni")),
                    new XElement(Nfe + "nNFFin", Valor(infInut, "nNFFin")),
                    new XElement(Nfe + "dhRecbto", Formatar(DateTimeOffset.Now)),
                    nProt == null ? null : new XElement(Nfe + "nProt", nProt)));
        }

        private bool EstaInutilizado(string cnpj, string ano, int modelo, int serie, int inicio, int fim)
        {
            return inutilizadas.Any(f => f.Cnpj == cnpj && f.Ano == ano && f.Modelo == modelo && f.Serie == serie && inicio <= f.Fim && fim >= f.Inicio);
        }

        /// <summary>15 digits: 1, the state code, the two-digit year and a 10-digit sequence.</summary>
        private string NovoProtocolo(string cUF)
        {
            return "1" + (cUF ?? "0").PadLeft(2, '0') + DateTime.Now.ToString("yy") + (++sequencia).ToString("D10");
        }

        /// <summary>Two modulo-11 check digits over the first 12 digits of a 14-digit CNPJ.</summary>
        private static bool CnpjValido(string cnpj)
        {
            if (cnpj == null || !Regex.IsMatch(cnpj, "^[0-9]{14}$") || cnpj.Distinct().Count() == 1)
                return false;
            Func<int, int> digito = tamanho =>
            {
                var soma = 0;
                for (var i = 0; i < tamanho; i++)
                    soma += (cnpj[i] - '0') * (((tamanho - 1 - i) % 8) + 2);
                var resto = soma % 11;
                return resto < 2 ? 0 : 11 - resto;
            };
            return digito(12) == cnpj[12] - '0' && digito(13) == cnpj[13] - '0';
        }

        private static string Formatar(DateTimeOffset data)
        {
            return data.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture);
        }

        private static string Versao(XElement elemento, string padrao)
        {
            return (string)elemento?.Attribute("versao") ?? padrao;
        }

        private static int Inteiro(string valor)
        {
            int numero;
            return int.TryParse(valor, out numero) ? numero : -1;
        }

        private static IEnumerable<XElement> Filhos(XElement elemento, string nome)
        {
            return elemento == null ? Enumerable.Empty<XElement>() : elemento.Elements().Where(e => e.Name.LocalName == nome);
        }

        private static XElement Filho(XElement elemento, string nome)
        {
            return Filhos(elemento, nome).FirstOrDefault();
        }

        private static string Valor(XElement elemento, string nome)
        {
            return Filho(elemento, nome)?.Value;
        }
    }
}
