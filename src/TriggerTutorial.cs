[System.Serializable]
public class TriggerTutorial : UnityEngine.MonoBehaviour
{
    public ControllerLivello controllerLivello;
    public string messaggio;

    public TriggerTutorial()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnTriggerEnter(UnityEngine.Collider other)
    {
        // Only objects tagged exactly "Player1" pass; other players and untagged objects are
        // ignored.
        if ((other as UnityEngine.Component).gameObject.tag == "Player1")
        {
            // The level controller must be assigned beforehand, since this is dereferenced without
            // a check.
            this.controllerLivello.TutorialTrigger(this.messaggio);
            (this as UnityEngine.Behaviour).enabled = false;
        }
    }

    public virtual void Main()
    {
    }
}
