-- Layout of the message log (.sqlog): one row per logged message. 009 LoggingViewer reads view_message.
CREATE TABLE message (
    id INTEGER PRIMARY KEY,
    timestamp TEXT NOT NULL,        -- local time, yyyy-MM-dd HH:mm:ss.fff
    sender TEXT,
    recipients TEXT,                -- the recipient names joined with ","
    command_name TEXT,
    command_version TEXT,           -- main.sub, e.g. 1.0
    kind TEXT,                      -- Request, Reply or Information
    message_id INTEGER,
    data TEXT                       -- the data as LIMessage's XML writes it, e.g. <int>1</int>
);
CREATE VIEW view_message AS
    SELECT id, timestamp, sender, recipients, command_name, command_version, kind, message_id, data FROM message;
