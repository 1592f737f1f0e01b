-- PlayerCertificate: the win certificates of the chat (Game.Project.Data.CertificateData). The slot and
-- derby texts and their UI change are the C#'s; the other kinds keep their text and the usual UI.
PlayerCertificate = {}

function PlayerCertificate.post_process_msg_args(sub_type, msg_arg)
    return msg_arg
end

function PlayerCertificate.change_ui(sub_type, content)
    return false
end

return PlayerCertificate
