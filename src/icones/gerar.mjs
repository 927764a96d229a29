// Escreve em src/wwwroot, a partir do catálogo do kit (JalrevanIconCatalog.cs, JalrevanMascotCatalog.cs):
// - icons/solar/{estilo}/{slug}.svg, do pacote npm @iconify-json/solar (CC BY 4.0); os slugs que o pacote não
//   tem ficam com um SVG em branco;
// - icons/file/{slug}.svg e mascotes/{Arquivo}-{largura}.webp: marcadores em branco no lugar da arte do produto,
//   que não está neste repositório.
import { readFileSync, writeFileSync, mkdirSync } from "node:fs";
import { createRequire } from "node:module";
import { dirname, join } from "node:path";
import { fileURLToPath } from "node:url";

const src = join(dirname(fileURLToPath(import.meta.url)), "..");
const www = join(src, "wwwroot");
const solar = createRequire(import.meta.url)("@iconify-json/solar/icons.json");

/** Os textos entre aspas da lista `private static readonly string[] Nome = { ... };` do catálogo. */
function lista(codigo, nome) {
  const bloco = codigo.split(`string[] ${nome} =`)[1].split("};")[0];
  return [...bloco.matchAll(/"([^"]+)"/g)].map((m) => m[1]);
}

function escrever(caminho, conteudo) {
  mkdirSync(dirname(caminho), { recursive: true });
  writeFileSync(caminho, conteudo);
}

const EM_BRANCO = '<svg xmlns="http://www.w3.org/2000/svg" viewBox="0 0 24 24"></svg>\n';

/** O corpo e o tamanho de um ícone do pacote, seguindo os aliases; null quando o pacote não o tem. */
function icone(chave) {
  for (let passos = 0; chave && passos < 10; passos++) {
    const achado = solar.icons[chave];
    if (achado) return achado;
    chave = solar.aliases?.[chave]?.parent;
  }
  return null;
}

const catalogo = readFileSync(join(src, "JalrevanIconCatalog.cs"), "utf8");
let faltam = 0;
for (const estilo of lista(catalogo, "StyleSlugs")) {
  for (const slug of lista(catalogo, "NameSlugs")) {
    const achado = icone(`${slug}-${estilo}`);
    if (!achado) faltam++;
    const largura = achado?.width ?? solar.width ?? 24;
    const altura = achado?.height ?? solar.height ?? 24;
    escrever(
      join(www, "icons", "solar", estilo, `${slug}.svg`),
      achado
        ? `<svg xmlns="http://www.w3.org/2000/svg" width="${largura}" height="${altura}" viewBox="0 0 ${largura} ${altura}">${achado.body}</svg>\n`
        : EM_BRANCO,
    );
  }
}

for (const slug of lista(catalogo, "FileSlugs")) {
  escrever(join(www, "icons", "file", `${slug}.svg`), '<svg xmlns="http://www.w3.org/2000/svg" viewBox="0 0 40 40"></svg>\n');
}

// A 1×1 transparent WebP (lossless, written by cwebp), shown at the size the mascot asks for.
const webp = Buffer.from("UklGRhQAAABXRUJQVlA4TAgAAAAvAAAAEIiICA==", "base64");
const mascotes = readFileSync(join(src, "JalrevanMascotCatalog.cs"), "utf8");
let imagens = 0;
for (const [, arquivo, larguras] of mascotes.matchAll(/new\("([^"]+)",[\s\S]*?new\[\]\s*\{([^}]*)\}/g)) {
  for (const largura of larguras.split(",").map((l) => l.trim()).filter(Boolean)) {
    escrever(join(www, "mascotes", `${arquivo}-${largura}.webp`), webp);
    imagens++;
  }
}

console.log(`Ícones Solar escritos (${faltam} em branco); ${imagens} imagens de mascote em branco.`);
