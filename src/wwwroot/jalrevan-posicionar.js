// Coloca o balão de uma dica (tooltip ou dica de gráfico) ao lado do seu alvo, dentro da janela.
// Só escreve no balão: os atributos do alvo pertencem ao Blazor. Mostrar e esconder fica com o CSS.

const ESPACO = 8;
const OPOSTO = { top: "bottom", bottom: "top", left: "right", right: "left" };

/**
 * @param {HTMLElement} alvo A raiz do tooltip (com data-jalrevan-lado) ou a área de foco de um gráfico
 *   (sem lado, com --jalrevan-chart-ancora: a altura do ponto, em percentagem da área).
 * @param {HTMLElement} balao O balão a colocar.
 */
export function posicionar(alvo, balao) {
  if (!alvo || !balao) return;

  const r = alvo.getBoundingClientRect();
  const pedido = alvo.dataset.jalrevanLado;
  const ancora = parseFloat(getComputedStyle(alvo).getPropertyValue("--jalrevan-chart-ancora"));
  // A chart bubble aims at the highest point of its column; a tooltip at the anchor's edges.
  const pontoY = pedido || Number.isNaN(ancora) ? r.top : r.top + (r.height * ancora) / 100;
  const meioX = r.left + r.width / 2;

  balao.style.position = "fixed";
  balao.style.left = "0px";
  balao.style.top = "0px";
  const b = balao.getBoundingClientRect();
  const largura = document.documentElement.clientWidth;
  const altura = document.documentElement.clientHeight;

  const cabe = {
    top: pontoY - b.height - ESPACO >= 0,
    bottom: r.bottom + b.height + ESPACO <= altura,
    left: r.left - b.width - ESPACO >= 0,
    right: r.right + b.width + ESPACO <= largura,
  };
  let lado = OPOSTO[pedido] ? pedido : "top";
  if (!cabe[lado] && cabe[OPOSTO[lado]]) lado = OPOSTO[lado];

  let x;
  let y;
  switch (lado) {
    case "bottom":
      x = meioX - b.width / 2;
      y = (pedido ? r.bottom : pontoY) + ESPACO;
      break;
    case "left":
      x = r.left - b.width - ESPACO;
      y = r.top + r.height / 2 - b.height / 2;
      break;
    case "right":
      x = r.right + ESPACO;
      y = r.top + r.height / 2 - b.height / 2;
      break;
    default:
      x = meioX - b.width / 2;
      y = pontoY - b.height - ESPACO;
  }

  // Nunca fora da janela, nem que cubra um pouco o alvo.
  x = Math.min(Math.max(x, ESPACO), largura - b.width - ESPACO);
  y = Math.min(Math.max(y, ESPACO), altura - b.height - ESPACO);
  balao.style.left = `${Math.round(x)}px`;
  balao.style.top = `${Math.round(y)}px`;
  balao.dataset.jalrevanLado = lado;
}
