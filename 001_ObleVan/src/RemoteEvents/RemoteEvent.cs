namespace ObleVan.RemoteEvents {
    public delegate void RemoteEventCall(RemoteEvent x);
}
