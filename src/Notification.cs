/// <summary>
/// Mutable data holder for one scheduled notification: its identifiers, fire time, optional repeat
/// interval and display options. The constructor assigns every value through the property setters,
/// which store it unchanged.
/// </summary>
public class Notification {
  private int id;
  private string idString;
  private System.DateTime timeToFire;
  private long millisToRepeat;
  private string status;
  private string title;
  private string content;
  private bool vibrate;
  private string customSoundId;

  /// <summary>
  /// Only id, idString and timeToFire are required. A minimal call leaves MillisToRepeat at 0,
  /// Vibrate false, and Status, Title, Content and CustomSoundId null.
  /// </summary>
  public Notification(int id, string idString, System.DateTime timeToFire, long millisToRepeat = 0L, string status = null, string title = null, string content = null, bool vibrate = false, string customSoundId = null) {
    Id = id;
    IdString = idString;
    TimeToFire = timeToFire;
    MillisToRepeat = millisToRepeat;
    Status = status;
    Title = title;
    Content = content;
    Vibrate = vibrate;
    CustomSoundId = customSoundId;
  }

  public int Id {
    get {
      return id;
    }
    set {
      id = value;
    }
  }

  public string IdString {
    get {
      return idString;
    }
    set {
      idString = value;
    }
  }

  /// <summary>
  /// The setter keeps the DateTime as given and does not check its Kind or whether it lies in the
  /// past.
  /// </summary>
  public System.DateTime TimeToFire {
    get {
      return timeToFire;
    }
    set {
      timeToFire = value;
    }
  }

  public long MillisToRepeat {
    get {
      return millisToRepeat;
    }
    set {
      millisToRepeat = value;
    }
  }

  public string Status {
    get {
      return status;
    }
    set {
      status = value;
    }
  }

  public string Title {
    get {
      return title;
    }
    set {
      title = value;
    }
  }

  public string Content {
    get {
      return content;
    }
    set {
      content = value;
    }
  }

  public bool Vibrate {
    get {
      return vibrate;
    }
    set {
      vibrate = value;
    }
  }

  public string CustomSoundId {
    get {
      return customSoundId;
    }
    set {
      customSoundId = value;
    }
  }
}
