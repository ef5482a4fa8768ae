/*
 * Stores and reads the single company record and its logo. Saving maps the request onto the stored
 * company, or onto a new one, and persists it. On the first save it also runs first-use setup and
 * notifies the marketing service. Reading maps the entity back into the same model and attaches
 * the logo from the image service. Logo uploads are checked for presence, extension and size
 * before the bytes and a MIME type go to the image service.
 */
using System;
using System.IO;
using System.Linq;
using Belririx.Core._4._0.Extensions;
using Nancy;
using PontoDeVenda.Dominio.Configuracoes;
using PontoDeVenda.Dominio.EmpresaEmissora;
using PontoDeVenda.Dominio.Localizacao;
using PontoDeVenda.Dominio.Marketing;
using PontoDeVenda.Executor.Models.Empresa;
using PontoDeVenda.Executor.Servicos.Imagens;
using Varejo.Core.Excecoes;
using Varejo.Core.Extensions;

namespace PontoDeVenda.Executor.Servicos.EmpresaEmissora
{
    public class ServicoEmpresa
    {
        private readonly IServicoImagem servicoImagem;
        private readonly IServicoMarketing servicoMarketing;
        private readonly IRepositorioEmpresa repositorioEmpresa;
        private readonly IRepositorioLocalizacao repositorioLocalizacao;
        private readonly IConfiguradorPrimeiroUso configuradorPrimeiroUso;

        public ServicoEmpresa(IServicoImagem servicoImagem, IServicoMarketing servicoMarketing, IRepositorioEmpresa repositorioEmpresa, IRepositorioLocalizacao repositorioLocalizacao, IConfiguradorPrimeiroUso configuradorPrimeiroUso)
        {
            this.servicoImagem = servicoImagem;
            this.servicoMarketing = servicoMarketing;
            this.repositorioEmpresa = repositorioEmpresa;
            this.repositorioLocalizacao = repositorioLocalizacao;
            this.configuradorPrimeiroUso = configuradorPrimeiroUso;
        }

        public void SalvarEmpresa(EmpresaModel request)
        {
            // The flag is read before saving, because read afterwards it would reflect the record
            // just written.
            var empresaJaExistia = repositorioEmpresa.ExisteEmpresaConfigurada();
            
            // An edit reuses the stored record, and a new Empresa is created only when none
            // exists.
            var empresa = repositorioEmpresa.ObterEmpresa() ?? new Empresa();
            MapearParaEntidade(request, empresa);
            repositorioEmpresa.SalvarOuAtualizar(empresa);

            // Dependencies are registered before the marketing notice, and neither runs on later
            // saves.
            if (!empresaJaExistia)
            {
                configuradorPrimeiroUso.CadastrarDependencias();
                servicoMarketing.EmpresaCadastrada();
            }
        }

        public EmpresaModel ObterEmpresa()
        {
            var empresa = repositorioEmpresa.ObterEmpresa();
            if (empresa == null)
            {
                return null;
            }

            var model = new EmpresaModel();
            MapearParaModel(empresa, model);
            return model;
        }

        public void SalvarLogoEmpresa(HttpFile logo)
        {
            if (logo == null)
            {
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico("Problema ao subir logo da empresa"));
            }

            // The comparison ignores case because the extension is upper-cased first; a name
            // without an extension gives an empty string and is rejected.
            string[] suportados = { ".BMP", ".JPG", ".JPEG", ".PNG" };
            var logoFileInfo = new FileInfo(logo.Name);
            var logoExt = logoFileInfo.Extension.ToUpper();

            if (!suportados.Contains(logoExt))
            {
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico(string.Format("A logo escolhida não possui um formato de imagem suportado. As extenções de imagem devem ser: \"{0}\"", "'" + string.Join(",'", suportados) + "'")));
            }

            // Integer division truncates, so 31,743 bytes gives 30 and passes, while 31,744 gives
            // 31 and is rejected.
            var logoTamanhoEmKb = logo.Value.Length / 1024;
            if (logoTamanhoEmKb > 30)
            {
                throw new ErroVarejoException(ErrosVarejo.ErroGenerico("Não é possível salvar a imagem porque a imagem é muito grande. A imagem não pode ter mais do que 30KB"));
            }

            var tipoConteudo = ObterTipoConteudo(logoFileInfo);

            servicoImagem.SalvarLogoEmpresa(logo.Value.ToByteArray(), tipoConteudo);
        }

        /// <summary>
        /// Picks the type by substring of the lower-cased extension. Anything that is not bmp or
        /// png, which after validation means .jpg or .jpeg, is sent as image/jpeg.
        /// </summary>
        private string ObterTipoConteudo(FileInfo logoFileInfo)
        {
            var extend = logoFileInfo.Extension.ToLowerInvariant();
            if (extend.Contains("bmp")) return "image/bmp";
            if (extend.Contains("png")) return "image/png";
            return "image/jpeg";
        }

        /// <summary>
        /// Contact, address and accounting data are replaced by new objects on every save rather
        /// than updated. Cep, state and municipality code must have values, and the country is
        /// always looked up by the fixed code 1058.
        /// </summary>
        private void MapearParaEntidade(EmpresaModel request, Empresa empresa)
        {
            empresa.Cnpj = request.Cnpj.SomenteNumerosLong();
            empresa.CodigoRegimeTributario = request.CodigoRegimeTributarioEnum;
            empresa.InscricaoEstadual = request.InscricaoEstadual;
            empresa.NomeFantasia = request.NomeFantasia;
            empresa.RazaoSocial = request.RazaoSocial;
            empresa.Segmento = request.SegmentoEnum;

            empresa.Contato = new ContatoEmpresa
            {
                Nome = request.Nome,
                Email = request.Email,
                Telefone = request.Telefone,
                Celular = request.Celular
            };
            
            empresa.Endereco = new EnderecoEmpresa
            {
                Bairro = request.Endereco.Bairro,
                Cep = request.Endereco.Cep.Value,
                Complemento = request.Endereco.Complemento,
                Estado = request.Endereco.CodigoEstadoEnum.Value,
                Logradouro = request.Endereco.Logradouro,
                Municipio = repositorioLocalizacao.ObterMunicipio(request.Endereco.CodigoMunicipio.Value),
                Numero = request.Endereco.Numero,
                Pais = repositorioLocalizacao.ObterPais(1058)
            };

            empresa.DadosContabilidade = new DadosContabilidade
            {
                Nome = request.NomeContabilidade,
                Contato = request.ContatoContabilidade,
                Email = request.EmailContabilidade,
                Telefone = request.TelefoneContabilidade
            };
        }

        /// <summary>
        /// Expects contact, address, municipality and accounting data to be set, as every save
        /// through MapearParaEntidade sets them. The country is not copied back into the model.
        /// </summary>
        private void MapearParaModel(Empresa empresa, EmpresaModel model)
        {
            model.Cnpj = empresa.Cnpj.FormatarCpfOuCnpjComZerosAEsquerda();
            model.CodigoRegimeTributario = (int)empresa.CodigoRegimeTributario;
            model.InscricaoEstadual = empresa.InscricaoEstadual;
            model.NomeFantasia = empresa.NomeFantasia;
            model.RazaoSocial = empresa.RazaoSocial;
            model.Segmento = (int)empresa.Segmento;
            model.Email = empresa.Contato.Email;
            model.Telefone = empresa.Contato.Telefone;
            model.Nome = empresa.Contato.Nome;
            model.Celular = empresa.Contato.Celular;

            model.Endereco = new EnderecoEmpresaModel
            {
                Bairro = empresa.Endereco.Bairro,
                Cep = empresa.Endereco.Cep,
                Complemento = empresa.Endereco.Complemento,
                CodigoEstado = (int)empresa.Endereco.Estado,
                Logradouro = empresa.Endereco.Logradouro,
                CodigoMunicipio = empresa.Endereco.Municipio.Codigo,
                Numero = empresa.Endereco.Numero
            };

            model.NomeContabilidade = empresa.DadosContabilidade.Nome;
            model.ContatoContabilidade = empresa.DadosContabilidade.Contato;
            model.EmailContabilidade = empresa.DadosContabilidade.Email;
            model.TelefoneContabilidade = empresa.DadosContabilidade.Telefone;

            // The logo is kept by the image service, not on the entity, and is attached only when
            // ObterLogoEmpresa returns one.
            var imagem = servicoImagem.ObterLogoEmpresa();
            if (imagem != null)
            {
                model.Logo = new LogoEmpresaModel
                {
                    MimeType = imagem.TipoConteudo,
                    ConteudoArquivo = imagem.Arquivo.Conteudo
                };
            }
        }
    }
}
