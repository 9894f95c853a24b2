# Stand-in for OrCAD Capture's Tcl side of the DFT Assistant (namespace melmeliaDftAssistant): the commands the plug-in
# evaluates to read the active design, answered from the design file the stand-in was given (variable design, set by
# stubs/DesignerHost). The design file holds one "[Reference]" section per placed part (a reference given twice is two
# sections of one package), with "Package=<name>", "Value=<value>", "Pin.<number>=<net>" (empty: unconnected) and any
# other "Name=Value" line as a user property (e.g. "MELMELIA=cpld.bsd"). Object ids are numbered in file order.
namespace eval melmeliaDftAssistant {
    variable design ""
    variable split "--XJTAGSPLIT--"
    variable error "--XJTAGERROR--"
}

# The placed parts of the design file, each a dict of its reference, properties and pins (number, net) in file order.
proc melmeliaDftAssistant::readDesign {} {
    variable design
    set file [open $design r]
    set lines [split [read $file] "\n"]
    close $file
    set parts {}
    foreach line $lines {
        set line [string trim $line]
        if {[regexp {^\[(.+)\]$} $line -> reference]} {
            lappend parts [dict create reference $reference properties {} pins {}]
        } elseif {[llength $parts] > 0 && [regexp {^([^=]+)=(.*)$} $line -> name value]} {
            set part [lindex $parts end]
            if {[string match Pin.* $name]} {
                dict lappend part pins [string range $name 4 end] [string trim $value]
            } else {
                dict lappend part properties [string trim $name] [string trim $value]
            }
            lset parts end $part
        }
    }
    return $parts
}

# Capture has no active design where the design file is missing.
proc melmeliaDftAssistant::getActiveDesignName {} {
    variable design
    variable error
    if {![file exists $design]} {
        return $error
    }
    return $design
}

# The design on disk is the design: it has no unsaved changes, and no net colours of the assistant to reset.
proc melmeliaDftAssistant::isModified {} {
    return 0
}

proc melmeliaDftAssistant::resetWiresAndNets {} {
    return 0
}

proc melmeliaDftAssistant::resetWiresAndNets2 {} {
    return 0
}

# A list of nets, each the list of its lines: name and id.
proc melmeliaDftAssistant::getNets {} {
    variable split
    variable error
    if {[catch {readDesign} parts]} {
        return $error
    }
    set names {}
    foreach part $parts {
        foreach {number net} [dict get $part pins] {
            if {$net ne "" && $net ni $names} {
                lappend names $net
            }
        }
    }
    set nets {}
    set id 0
    foreach name $names {
        lappend nets [list "MELMELIA Net Name$split$name" "MELMELIA Net Id$split[incr id]"]
    }
    return $nets
}

# A list of placed parts, each the list of its lines: reference, package, value, id, user properties, then per pin its
# port occurrence id, number and net.
proc melmeliaDftAssistant::getComponents {} {
    variable split
    variable error
    if {[catch {readDesign} parts]} {
        return $error
    }
    set components {}
    set id 0
    foreach part $parts {
        set reference [dict get $part reference]
        set package $reference
        set value ""
        set properties {}
        foreach {name propertyValue} [dict get $part properties] {
            switch -- $name {
                Package { set package $propertyValue }
                Value { set value $propertyValue }
                default { lappend properties "$name : $propertyValue, " }
            }
        }
        set lines [list "MELMELIA Placed Part$split$reference" "MELMELIA Package Name$split$package" \
            "MELMELIA Part Value$split$value" "MELMELIA Part Id$split[incr id]" "MELMELIA Properties$split$properties"]
        foreach {number net} [dict get $part pins] {
            lappend lines "MELMELIA DboPortOccurrence Id$split[incr id]" "MELMELIA Pin Number$split$number" \
                "MELMELIA Pin Net$split$net"
        }
        lappend components $lines
    }
    return $components
}
