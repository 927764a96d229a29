namespace JALREVAN.UI;

// Um marcador de um JalrevanMap: um ponto no mapa, com um rótulo, um valor opcional que o acompanha e a cor.
public sealed record JalrevanMapMarker(string Label, double Latitude, double Longitude, string? Value = null, JalrevanColor Color = JalrevanColor.Accent);
