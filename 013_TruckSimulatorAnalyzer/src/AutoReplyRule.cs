namespace TruckSimulatorAnalyzer {

  /// <summary>
  /// Speicherung einer Antwortregel
  /// </summary>
  public class AutoReplyRule {
    /// <summary>
    /// Name der Antwortregel für die Benutzeransicht
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Regel die erfüllt sein muss um die Antwortregel auszuführen.
    /// </summary>
    public string Rule { get; set; }

    /// <summary>
    /// Antwortnachricht die zurück gesendet wird.
    /// </summary>
    public string Reply { get; set; }


    /// <summary>
    /// Interne ID des Regelsatzes - wird automatisch vergeben und muss einmalig sein.
    /// </summary>
    public int RuleId { get; set; }


    /// <summary>
    /// Id des Regelsatzes nach dem diese Regel ausgeführt werden muss
    /// </summary>
    public int SendAfterRuleId { get; set; }


    /// <summary>
    /// Konstruktor des Objekts
    /// </summary>
    /// <param name="id"> Interne ID des Regelsatzes - wird automatisch vergeben und muss einmalig sein </param>
    /// <param name="name">Sichtbarer Name der Regel</param>
    /// <param name="rule">Regelmatrix</param>
    /// <param name="reply">Antwort die an den Empfänger zurück geschickt wird</param>
    public AutoReplyRule(int id, string name, string rule, string reply) {
      // Values are stored as given with no null or uniqueness check, so the caller must make sure
      // the id is unique.
      Name = name;
      Rule = rule;
      Reply = reply;
      RuleId = id;
      // -1 stands for "no predecessor rule", so an id of -1 could not be told apart from that
      // case.
      SendAfterRuleId = -1;
    }


    /// <summary>
    /// Konstruktor des Objekts inkl. erweiterten Funktionen
    /// </summary>
    /// <param name="id"> Interne ID des Regelsatzes - wird automatisch vergeben und muss einmalig sein </param>
    /// <param name="name">Sichtbarer Name der Regel</param>
    /// <param name="rule">Regelmatrix</param>
    /// <param name="reply">Antwort die an den Empfänger zurück geschickt wird</param>
    /// <param name="sendAfterRuleId">Nur ausführen wenn die genannte Regeln vorher ausgeführt wurde</param>
    public AutoReplyRule(int id, string name, string rule, string reply, int sendAfterRuleId) {
      Name = name;
      Rule = rule;
      Reply = reply;
      RuleId = id;
      // The predecessor id is not checked here and may name any id, including this rule's own.
      SendAfterRuleId = sendAfterRuleId;
    }

    /// <summary>
    /// Methode zur Formatierung der Ausgabe des Objektes
    /// </summary>
    /// <returns>Ausgabestring</returns>
    public override string ToString() {
      // Example: Name "Greeting" with RuleId 3 gives "Greeting(3)". A null Name gives "(3)".
      return Name + "(" + RuleId.ToString() + ")";
    }
  }
}
