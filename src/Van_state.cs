/*
 * The state set on map buttons in the scene; nothing reads it.
 */
public enum Van_state
{
}
